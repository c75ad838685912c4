using System;
using System.Data;//ADO.NET中数据集的集合
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Com.Beldador.Storage;

public partial class Customer_KeepFeeList : PageBase
{
    protected string WhereStr;

    private void InitializeComponent()
    {
        IButDel.Click += new ImageClickEventHandler(IButDel_Click);
        bnSerach.Click += new ImageClickEventHandler(bnSerach_Click);
        dgKeepFee.ItemDataBound += new DataGridItemEventHandler(dgKeepFee_ItemDataBound);
    }
    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }
    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            btnClose.Attributes.Add("onclick", "window.close();return false;");
            btnAdd.Attributes.Add("onclick", "var RE=fnOpenModWinM('../js/modalWin.htm?page=../Customer/KeepFee.aspx','CustEditModl1');if(RE!=null){if(RE!=''){document.all.PG.value='ok';document.forms[0].submit();}}return false;");
            IButDel.Attributes.Add("onclick", "return confirm('确定要删除？')");
            TypeBind();
            WhereMethod();
            if (TGlobal.HaveRight(this.Page, 19003, "Q", ""))
            {
                KeepBind();
            }
            
            ISPower();
        }
        if (PG.Text == "ok")
        {
            PG.Text = "";
            if (ViewState["Page"] != null)
            {
                this.anpKeep.CurrentPageIndex = Convert.ToInt32(ViewState["Page"]);
                KeepBind();
            }
            else
            {
                KeepBind();
            }
        }
    }
    protected void Pager_PageChanged_1(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        ViewState["Page"] = e.NewPageIndex.ToString();
        this.anpKeep.CurrentPageIndex = e.NewPageIndex;//这一行很重要，
        KeepBind();
    }
    private void WhereMethod()
    {
        WhereStr = "DelFlag=1";
        ViewState["WhereStr"] = WhereStr;
    }
    private void TypeBind()
    {
        KFExp = new TKeepFee();
        ddlKeepType.DataSource = KFExp.GetListClass(TGlobal.C_FeeType);
        ddlKeepType.DataTextField = "DataValue";
        ddlKeepType.DataValueField = "DataID";
        ddlKeepType.DataBind();
        ddlKeepType.Items.Insert(0, new ListItem("不限", ""));
        ddlKeepType.SelectedValue = "";
    }
    private void bnSerach_Click(object sender, ImageClickEventArgs e)
    {
        WhereMethod();
        if (ddlKeepType.SelectedValue != "")
        {
            WhereStr = WhereStr + " and FeeTypeID=" + ddlKeepType.SelectedValue;
        }
        if (tbCustName.Text.Trim() != "")
        {
            WhereStr = WhereStr + " and CustName like '%" + tbCustName.Text.Replace("'", "''") + "%'";
        }
        if (tbKeepMan.Text.Trim() != "")
        {
            WhereStr = WhereStr + " and UseMan like '%" + tbKeepMan.Text.Replace("'", "''") + "%'";
        }
        ViewState["WhereStr"] = WhereStr;
        KeepBind();
    }
    private void KeepBind()
    {
        int iRecNums = 0, iRecPages = 1;
        WhereStr = ViewState["WhereStr"].ToString();
        KFExp = new TKeepFee();
        
        anpKeep.PageSize = TGlobal.PAGESIZE;
        DataSet ds = KFExp.GetCustList(WhereStr, anpKeep.CurrentPageIndex, anpKeep.PageSize, ref iRecNums, ref iRecPages);
        dgKeepFee.DataSource = ds;
        dgKeepFee.DataBind();
        anpKeep.RecordCount = iRecNums;

        anpKeep.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条",
                                                              this.anpKeep.CurrentPageIndex,
                                                              this.anpKeep.PageCount,
                                                              this.anpKeep.RecordCount,
                                                              this.anpKeep.PageSize);
    }
    private void dgKeepFee_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            if (TGlobal.HaveRight(this.Page, 19003, "Q", ""))
            {
                TGlobal.DataGridBindMouseEvent(e, "javascript:fnOpenModWinM('../js/modalWin.htm?page=../Customer/KeepFeeShow.aspx?FeeID=" + dgKeepFee.DataKeys[e.Item.ItemIndex].ToString() + "','CustEditModl')");
            }
        }
    }
    private void IButDel_Click(object sender, ImageClickEventArgs e)
    {
        if (!TGlobal.HaveRight(this.Page, 19003, "D", ""))
            return;
        string sId = "";//要删除的代码 
        if (Request.Form["chkID"] == null)
        {
            Response.Write("<script language=javascript>alert('请选择你要删除的内容！');history.go(-1);</script>");
            return;
        }
        else
        {
            string strIDList = Request.Form["chkID"].ToString();
            sId = strIDList.TrimEnd(',');
        }
        //执行操作(我们选中删除的所有 编号代码)
        if (sId.Length != 0)
        {
            KFExp = new TKeepFee();
            if (KFExp.Delete(sId) == 0)
            {
                PG.Text = "ok";
                Page.ClientScript.RegisterStartupScript(GetType(), "intoPopupMessage", "<script language=javascript>alert('删除成功！');document.forms[0].submit();</script>");
            }
        }
    }
    private void ISPower()
    {
        if (!TGlobal.HaveRight(this.Page, 19003, "Q", ""))//检查权限，如果无权查看数据这控制页面什么都不能操作。
        {
            if (Session["EmpID"] == null)
            {
                Response.Redirect(TGlobal.C_Error_Page);
            }
            else
            {
                Response.Write("<script language=javascript>alert('对不起！你没有权限...');window.close();</script>");
                Response.End();
            }
        }
        if (!TGlobal.HaveRight(this.Page, 19003, "A", ""))
        {
            btnAdd.Attributes.Add("onclick", "alert('对不起！你没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page, 19003, "M", ""))
        {
            foreach (DataGridColumn dgc in dgKeepFee.Columns)
            {
                if (dgc.HeaderText == "修改")
                {
                    dgc.Visible = false;
                    break;
                }
            }
        }
        if (!TGlobal.HaveRight(this.Page, 19003, "D", ""))
        {
            IButDel.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page, 19003, "C", ""))
        {
        }
    }
}
