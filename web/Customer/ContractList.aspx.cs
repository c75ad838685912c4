using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public partial class Customer_ContractList : PageBase
{
    protected string WhereStr;

    protected void Pager_PageChanged_1(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        ViewState["Page"] = e.NewPageIndex.ToString();
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        ContBind();      
    }
    private void bnSerach_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        WhereMethod();        
        if (tbcust.Text.Trim() != "")//客户名称
        {
            WhereStr = WhereStr + " and CustName like '%" + tbcust.Text.Replace("'", "''") + "%'";
        }
        if (tbContCoding.Text.Trim() != "")//合同编号
        {
            WhereStr = WhereStr + " and ContractNO like '%" + tbContCoding.Text.Replace("'", "''") + "%'";
        }
        if (tbContName.Text.Trim() != "")//合同名称
        {
            WhereStr = WhereStr + " and Title like '%" + tbContName.Text.Replace("'", "''") + "%'";
        }
        if (ddlDate.SelectedValue == "1")
        {
            if (dpStartDate.Date.ToString().Trim() != DateTime.MinValue.ToString() && dpEndDate.Date.ToString().Trim() != DateTime.MinValue.ToString())
            {
                WhereStr = WhereStr + " and StartDate>='" + dpStartDate.Date + "' and StartDate<'" + dpEndDate.Date.AddDays(1) + "'"; ;
            }
            else if (dpStartDate.Date.ToString().Trim() != DateTime.MinValue.ToString() && dpEndDate.Date.ToString().Trim() == DateTime.MinValue.ToString())
            {
                WhereStr = WhereStr + " and StartDate>='" + dpStartDate.Date + "'";
            }
            else if (dpStartDate.Date.ToString().Trim() == DateTime.MinValue.ToString() && dpEndDate.Date.ToString().Trim() != DateTime.MinValue.ToString())
            {
                WhereStr = WhereStr + " and StartDate<'" + dpEndDate.Date.AddDays(1) + "'";
            }
        }
        else
        {
            if (dpStartDate.Date.ToString().Trim() != DateTime.MinValue.ToString() && dpEndDate.Date.ToString().Trim() != DateTime.MinValue.ToString())
            {
                WhereStr = WhereStr + " and EndDate>='" + dpStartDate.Date + "' and EndDate<'" + dpEndDate.Date.AddDays(1) + "'";;
            }
            else if (dpStartDate.Date.ToString().Trim() != DateTime.MinValue.ToString() && dpEndDate.Date.ToString().Trim() == DateTime.MinValue.ToString())
            {
                WhereStr = WhereStr + " and EndDate>='" + dpStartDate.Date + "'";
            }
            else if (dpStartDate.Date.ToString().Trim() == DateTime.MinValue.ToString() && dpEndDate.Date.ToString().Trim() != DateTime.MinValue.ToString())
            {
                WhereStr = WhereStr + " and EndDate<'" + dpEndDate.Date.AddDays(1) + "'";
            }
        }
        ViewState["WhereStr"] = WhereStr;
        ContBind();
    }
    //显示合同列表
    private void ContBind()
    {
        TContract Cotm = new TContract();
        int iTotalDiscRecordNum = 0;
        int iTotalDiscPageNum = 1;
        WhereStr = ViewState["WhereStr"].ToString();

        AspNetPager1.PageSize = TGlobal.PAGESIZE;
        DataSet ds = Cotm.GetContList(WhereStr, AspNetPager1.CurrentPageIndex, AspNetPager1.PageSize, ref iTotalDiscRecordNum, ref iTotalDiscPageNum);
        dgCust.DataSource = ds;
        dgCust.DataBind();
        AspNetPager1.RecordCount = iTotalDiscRecordNum;
        AspNetPager1.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", AspNetPager1.CurrentPageIndex, AspNetPager1.PageCount, AspNetPager1.RecordCount, AspNetPager1.PageSize);
    }

    private void dgCust_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            if (TGlobal.HaveRight(this.Page, 19004, "Q", ""))
            {
                TGlobal.DataGridBindMouseEvent(e, "javascript:fnOpenModWinM('../js/modalWin.htm?page=../Customer/ContractShow.aspx?ContID=" + dgCust.DataKeys[e.Item.ItemIndex].ToString() + "','ServoceMod')");
            }
        }
    }

    private void IButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (!TGlobal.HaveRight(this.Page, 19004, "D", ""))
            return;
        string strID = "";
        if (Request.Form["chkID"] == null)
        {
            Response.Write("<script language=javascript>alert('请选择你要删除的内容！');history.go(-1);</script>");
            return;
        }
        string s = Request.Form["chkID"].ToString();
        strID = s.TrimEnd(new char[] { ',' });
        if (strID.Length > 0)
        {
            TContract olForm = new TContract();
            if (olForm.Delete(strID) == 0)
            {
                PG.Text = "ok";
                Page.ClientScript.RegisterStartupScript(GetType(), "aa", "<script language=javascript>document.forms[0].submit();</script>");
            }
        }
    }

    #region Web 窗体设计器生成的代码
    protected override void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.IButDel.Click += new System.Web.UI.ImageClickEventHandler(this.IButDel_Click);
        this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.bnSerach_Click);
        this.dgCust.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgCust_ItemDataBound);

    }
    #endregion

    /// <summary>
    /// 权限设置
    /// </summary>
    private void ISPower()
    {
        if (!TGlobal.HaveRight(this.Page, 19004, "Q", ""))
        {
            if (Session["EmpID"] == null)
                Response.Redirect(TGlobal.C_Error_Page);
            else
            {
                Response.Write("<script language=javascript>alert('对不起！你没有权限...');window.close();</script>");
                Response.End();
            }
            return;
        }
        if (!TGlobal.HaveRight(this.Page, 19004, "A", ""))
        {
            btnAdd.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page, 19004, "M", ""))
        {
            foreach (DataGridColumn dgCol in dgCust.Columns)
            {
                if (dgCol.HeaderText == "修改")
                {
                    dgCol.Visible = false;
                    break;
                }
            }
        }
        if (!TGlobal.HaveRight(this.Page, 19004, "D", ""))
        {
            IButDel.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        TGlobal.HaveRight(this.Page, 19004, "C", "");
    }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.btnClose.Attributes.Add("onclick", "window.close();");
            this.btnAdd.Attributes.Add("onclick", "javascript:var RE=fnOpenModWinM('../js/modalWin.htm?page=../Customer/ContractEdit.aspx','CustEditModl1');if(RE!=null){if(RE!=''){document.all.PG.value='ok';document.forms[0].submit();}}return false;");
            this.IButDel.Attributes.Add("onclick", "return confirm('确定要删除？')");
            dpStartDate.Date = DateTime.Parse("0001-1-1 0:00:00");
            dpEndDate.Date = DateTime.Parse("0001-1-1 0:00:00");
            this.ISPower();
            WhereMethod();           
            ContBind();
        }
        if (PG.Text == "ok")
        {
            PG.Text = "";
            if (ViewState["Page"] != null)
            {
                AspNetPager1.CurrentPageIndex = Convert.ToInt32(ViewState["Page"]);
                ContBind();
            }
            else
                ContBind();
        }
    }
    private void WhereMethod()
    {        
        WhereStr = "DelFlag=1";        
        this.ViewState["WhereStr"] = WhereStr;
    }
}
