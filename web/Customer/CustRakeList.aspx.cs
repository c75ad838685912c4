using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Com.Beldador.Storage;

public partial class Customer_CustRakeList : PageBase
{
    #region 成员声明
    protected string WhereStr;
    #endregion

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            btnClose.Attributes.Add("onclick", "window.close();");
            btnAdd.Attributes.Add("onclick", "javascript:JumpDept2(0,0,1);return false;");
            BackInfo1.BgColor = "R";
            IButDel.Attributes.Add("onclick", "return confirm('确定要删除？')");
            StartMethod();
            WhereMethod();
            TaskBind();
            ISPower();
        }
        if (PG.Text == "ok")
        {
            PG.Text = "";
            if (null != ViewState["Page"])
            {
                anpRake.CurrentPageIndex = Convert.ToInt32(ViewState["Page"]);
                TaskBind();
            }
            else
            {
                TaskBind();
            }
        }
    }

    #region Web 窗体设计器生成的代码
    // <summary>
    // 设计器支持所需的方法 - 不要使用代码编辑器修改
    // 此方法的内容。
    // </summary>
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        this.IButDel.Click += new System.Web.UI.ImageClickEventHandler(this.IButDel_Click);
        this.bnSerach.Click += new System.Web.UI.ImageClickEventHandler(this.bnSerach_Click);
    }
    #endregion

    #region --------------搜索-------------

    private void bnSerach_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        WhereMethod();
        if (ddlYear.SelectedValue != "")
        {
            WhereStr += " and Y.Year=" + ddlYear.SelectedValue;
        }
        if (tbcust.Text != "")
        {
            WhereStr += " and C.FullName like '%" + tbcust.Text.Replace("'", "''") + "%'";
        }
        ViewState["WhereStr"] = WhereStr;
        TaskBind();
    }
    #endregion

    #region ------------删除-------------
    private void IButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (!TGlobal.HaveRight(this.Page, 19002, "D", ""))
        {
            Response.Write("<script language=javascript>alert('对不起！您没有权限...');history.go(-1);</script>");
            return;
        }

        string strtask = "";
        if (Request.Form["chkID"] == null)
        {

            Response.Write("<script language=javascript>alert('请选择你要删除的内容！');history.go(-1);</script>");
            return;
        }
        string strtasks = Request.Form["chkID"].ToString();
        strtask = SafeIdList(strtasks.TrimEnd(new char[] { ',' }));
        if (strtask.Length != 0)
        {
            TCustRakeOff TService = new TCustRakeOff();
            if (TService.Delete(strtask) == 0)
            {

                PG.Text = "ok";

                Page.ClientScript.RegisterStartupScript(this.GetType(), "aa", "<script language=javascript>document.forms[0].submit();</script>");
            }
        }
    }

    private static string SafeIdList(string ids)
    {
        StringBuilder sb = new StringBuilder();
        foreach (string id in ids.Split(','))
        {
            int value;
            if (int.TryParse(id.Trim(), out value))
            {
                if (sb.Length > 0)
                    sb.Append(",");
                sb.Append(value);
            }
        }
        return sb.ToString();
    }
    #endregion
    //权限
    private void ISPower()
    {
        if (!TGlobal.HaveRight(this.Page, 19002, "Q", ""))
        {
            bnSerach.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page, 19002, "A", ""))
        {
            btnAdd.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page, 19002, "M", ""))
        {
            foreach (DataGridColumn dc in dgCust.Columns)
            {
                if (dc.HeaderText == "修改")
                {
                    dc.Visible = false;
                    break;
                }
            }
        }
        if (!TGlobal.HaveRight(this.Page, 19002, "D", ""))
        {
            IButDel.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
    }

    #region ------------ 启动方法 ---------
    private void StartMethod()
    {
        for (int i = 0; i <= 60; i++)
        {
            int y = 1990 + i;
            int v = 1990 + i;
            ddlYear.Items.Add(new ListItem(y.ToString(), v.ToString()));
        }
        ddlYear.Items.Insert(0, new ListItem("不限", ""));
        ddlYear.SelectedValue = "";
    }

    #endregion

    #region ==========任务绑定===========
    private void TaskBind()
    {
        int count = 0;
        int pageCount = 1;
        TCustRakeOff objRake = new TCustRakeOff();
        anpRake.PageSize = TGlobal.PAGESIZE;
        WhereStr = ViewState["WhereStr"].ToString();
        DataSet ds = objRake.GetCustList(WhereStr, anpRake.CurrentPageIndex, anpRake.PageSize, ref count, ref pageCount);
        dgCust.DataSource = ds;
        dgCust.DataBind();
        anpRake.RecordCount = count;
        anpRake.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", anpRake.CurrentPageIndex, anpRake.PageCount, anpRake.RecordCount, anpRake.PageSize);
    }
    #endregion

    #region -------- 查询条件 --------
    /// <summary>
    /// 查询条件
    /// </summary>
    private void WhereMethod()
    {

        WhereStr = "DelFlag=1";
        if (Request.Params["CustID"] != null)
        {
            int custId;
            int.TryParse(Request.Params["CustID"].ToString(), out custId);
            WhereStr += " and Y.CustomerID=" + custId;
        }
        ViewState["WhereStr"] = WhereStr;
    }
    #endregion

    #region ------------换页---------------
    protected void Pager_PageChanged_1(Object src, PageChangedEventArgs e)
    {

        ViewState["Page"] = e.NewPageIndex.ToString();
        anpRake.CurrentPageIndex = e.NewPageIndex;
        TaskBind();
    }
    #endregion
}
