using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using Wuqi.Webdiyer;

public class Customer_BackPointHint : PageBase, IRequiresSessionState
{
    protected TextBox PG;
    protected Label LabMange1;
    protected xImageButton.MouseImage btnClose;
    protected DropDownList Dropdownlist1;
    protected TextBox tbCustName;
    protected ImageButton bnSerach;
    protected DropDownList ddlYear;
    protected CustomControls.DatePicker dtStartTime;
    protected CustomControls.DatePicker dtEndTime;
    protected Button bntBack;
    protected DataGrid dgBack;
    protected AspNetPager AspNetPager1;
    protected HtmlForm Form1;
    protected TCustomer cutSet;
    protected string WhereStr;

    #region 页属性

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected HttpApplication ApplicationInstance
    {
        get { return Context.ApplicationInstance; }
    }
    #endregion
    #region 方法
    protected void Pager_PageChanged_1(object src, PageChangedEventArgs e)
    {
        this.ViewState["Page"] = e.NewPageIndex.ToString();
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        this.BackBind();
    }
    /// <summary>
    /// 绑定返点提示
    /// </summary>
    private void BackBind()
    {
        int RecordCount = 0;
        int PageCountTemp = 1;
        WhereStr = this.ViewState["WhereStr"].ToString();

        TPayRakeOff touffExp = new TPayRakeOff();

        //pager控件－－－－－－－－－－－－－－－－－－－－－－－－－－－
        this.AspNetPager1.PageSize = TGlobal.PAGESIZE;

        DataSet mydts = touffExp.GetBackList(WhereStr, this.AspNetPager1.CurrentPageIndex, this.AspNetPager1.PageSize, ref RecordCount, ref PageCountTemp);

        this.dgBack.DataSource = mydts;
        this.dgBack.DataBind();

        this.AspNetPager1.RecordCount = RecordCount;
        //pager控件－－－－－－－－－－－－－－－－－－－－－－－－－－－

        this.AspNetPager1.CustomInfoText = string.Format(
            "当前第{0}/{1}页 共{2}条记录 每页{3}条",
            this.AspNetPager1.CurrentPageIndex,
            this.AspNetPager1.PageCount,
            this.AspNetPager1.RecordCount,
            this.AspNetPager1.PageSize);
    }

    /// <summary>
    /// 设置返点提示
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void bntBack_Click(object sender, System.EventArgs e)
    {
        TPayRakeOff touffExp;
        if (TGlobal.HaveRight(this.Page, 19007, "A", "") == false)
        {
            Response.Write("<script language=javascript>alert('对不起！你没有权限...');</script>");
            return;
        }
        if (dtStartTime.Date.ToString().Trim() == "")
        {
            Response.Write("<script language=javascript>alert('[错误信息]开始时间不能为空...');</script>");
            return;
        }
        if (dtEndTime.Date.ToString().Trim() == "")
        {
            Response.Write("<script language=javascript>alert('[错误信息]结束时间不能为空...');</script>");
            return;
        }
        if (dtStartTime.Date >= dtEndTime.Date)
        {
            Response.Write("<script language=javascript>alert('[错误信息]开始时间必须小于结束时间...');</script>");
            return;
        }
        touffExp = new TPayRakeOff();
       

        switch (touffExp.SaveBack("", Convert.ToInt32(ddlYear.SelectedValue), dtStartTime.Date.ToString(), dtEndTime.Date.ToString()))
        {
            case -3:
                Response.Write("<script language=javascript>alert('[错误信息]无该年份通用超额返点率设置数据...');</script>");
                break;
            case -2:
                Response.Write("<script language=javascript>alert('[错误信息]无该年份通用基本定额设置数据...');</script>");
                break;
            case 0:
                Response.Write("<script language=javascript>alert('设置成功！');</script>");
                break;
            default:
                Response.Write("<script language=javascript>alert('[错误信息]设置失败！');</script>");
                break;
        }
        this.BackBind();
    }
    /// <summary>
    /// 权限控制
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            if (TGlobal.HaveRight(this.Page, 19007, "Q", ""))
            {
                TGlobal.DataGridBindMouseEvent(e, "javascript:var zhi=fnOpenModWinM('../js/modalWin.htm?page=../Customer/BackShow.aspx?ID=" + dgBack.DataKeys[e.Item.ItemIndex] + "','CustEditModl');if(zhi!=null){if(zhi=='ok'){document.all.PG.value='ok';document.forms[0].submit();}}");
            }
        }
    }
    /// <summary>
    /// 时间转换方法
    /// </summary>
    private void DateSect()
    {
        string StrBegin = "", StrEnd = "";
        StrBegin = ddlYear.SelectedValue + "-1-1";
        StrEnd = (Convert.ToInt32(ddlYear.SelectedValue) + 1) + "-1-1";

        dtStartTime.Date = DateTime.Parse(StrBegin);
        dtEndTime.Date = DateTime.Parse(StrEnd);
    }
    /// <summary>
    /// 时间转换方法
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ddlYear_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        DateSect();
    }
    /// <summary>
    /// 查询条件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        WhereMethod();
        if (ddlYear.SelectedValue != "")
        {
            WhereStr = WhereStr + " and P.Year=" + Dropdownlist1.SelectedValue;
        }
        if (tbCustName.Text.Trim() != "")
        {
            WhereStr = WhereStr + " and C.FullName like '%" + tbCustName.Text.Replace("'", "''") + "%'";
        }
        this.ViewState["WhereStr"] = WhereStr;
        this.BackBind();
    }
    #endregion

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        //CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器
    /// </summary>
    private void InitializeComponent()
    {
        this.bnSerach.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
        this.ddlYear.SelectedIndexChanged += new System.EventHandler(this.ddlYear_SelectedIndexChanged);
        this.bntBack.Click += new System.EventHandler(this.bntBack_Click);
        this.dgBack.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
    }
    #endregion
    #region 自动邦定
    /// <summary>
    /// 权限控制
    /// </summary>
    private void ISPower()
    {
        if (TGlobal.HaveRight(this.Page, 19007, "Q", "") == false)
        {
            if (Session["EmpID"] == null)
            {
                Response.Redirect(TGlobal.C_Error_Page);
            }
            else
            {
                Response.Write("<script language=javascript>alert('对不起！你没有权限...');window.close();" + "</script>");
                Response.End();
            }
        }
        if (TGlobal.HaveRight(this.Page, 19007, "A", "") == false)
        {
            bntBack.Attributes.Add("onclick", "alert('对不起！你没有权限...');return false;");
        }
    }
    /// <summary>
    /// 页面装载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Page_Load(object sender, System.EventArgs e)
    {
        ISPower();
        if (!IsPostBack)
        {
            //取消窗口
            btnClose.Attributes.Add("onclick", "window.close();");
            this.StartMethod2();
            this.StartMethod();
            //这里放条件
            WhereMethod();
            this.BackBind();
            //绑定时间
            DateSect();
        }
        if (PG.Text.Trim() != "")
        {
            PG.Text = "";
            if (this.ViewState["Page"] != null)
            {
                this.AspNetPager1.CurrentPageIndex = Convert.ToInt32(this.ViewState["Page"]);
                this.BackBind();
            }
            else
            {
                this.BackBind();
            }
        }
    }
    /// <summary>
    /// 绑定年份
    /// </summary>
    private void StartMethod()
    {
        for (int i = 0; i < 61; i++)
        {
            int ID = 1990 + i;
            int SID = 1990 + i;
            ddlYear.Items.Add(new ListItem(ID.ToString(), SID.ToString()));
        }
        ddlYear.SelectedValue = DateTime.Now.Year.ToString();
    }
    /// <summary>
    /// 绑定年份
    /// </summary>
    private void StartMethod2()
    {
        for (int i = 0; i < 61; i++)
        {
            int ID = 1990 + i;
            int SID = 1990 + i;
            Dropdownlist1.Items.Add(new ListItem(ID.ToString(), SID.ToString()));
        }
        Dropdownlist1.SelectedValue = DateTime.Now.Year.ToString();
    }
    /// <summary>
    /// 设置基础条件
    /// </summary>
    private void WhereMethod()
    {
        WhereStr = "C.DelFlag=1";
        this.ViewState["WhereStr"] = WhereStr;
    }
    #endregion
}
