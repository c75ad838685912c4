/*
 * Lists rights groups, which are the tBaseData rows whose DataType is TGlobal.C_RightsGroup, in a
 * paged grid, with add and edit done in a modal page. The PG text box acts as a flag: client
 * script sets it to ok and resubmits after an add or edit, and a successful delete does the same,
 * so Page_Load rebinds the grid. ViewState keeps the current page number so the rebind returns to
 * the same page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using IXRIRA.WebComponents;
using System.Data.SqlClient;
using xImageButton;
using Wuqi.Webdiyer;
using ZDClass;
using Com.Beldador.Storage;
public class Config_PowerEmpList : PageBase
{
    /// <summary>
    /// Refresh flag that Page_Load reads and clears; ok means rebind.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox PG;
    protected xImageButton.MouseImage btnAdd;
    protected xImageButton.MouseImage btnDel;
    protected xImageButton.MouseImage btnClose;
    protected System.Web.UI.WebControls.DataGrid dgPower;
    protected Wuqi.Webdiyer.AspNetPager anpTask;
    protected HtmlForm Form1;

    #region geted/seted
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
    #endregion

    #region 页面加载
    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            btnClose.Attributes.Add("onclick", "window.close();");
            btnDel.Attributes.Add("onclick", "return confirm('你确定要删除吗?');");
            this._BindData(1);
            this.ISPower();
        }
        // Checked on every load, so a resubmitted form rebinds once, and clearing the flag stops
        // later postbacks from rebinding again.
        if (PG.Text == "ok")
        {
            PG.Text = "";
            if (this.ViewState["Page"] != null)
                _BindData(Convert.ToInt32(this.ViewState["Page"]));
            else
                this._BindData(1);
        }
    }
    #endregion

    #region 對當前用戶對頁面控件的使用進行過濾


    private void ISPower()
    {
        if (!TGlobal.HaveRight(this.Page, 11027, "A", ""))
        {
            btnAdd.Attributes.Add("onclick", "alert('对不起！您没有权限...'); return false;");
        }

        if (!TGlobal.HaveRight(this.Page, 11027, "D", ""))
        {
            btnDel.Attributes.Add("onclick", "alert('对不起！您没有权限...'); return false;");
        }
    }
    #endregion

    #region 数据绑定
    /// <summary>
    /// Fetches one page through DBClass.procedurePageQuery, keyed by DataID, using the pager's page
    /// size. The out counts replace the starting values, and RecordCount lets the pager work out
    /// its page links.
    /// </summary>
    private void _BindData(int iCurPage)
    {
        int iAllCount = 100;
        int iAllPage = 1;
        anpTask.PageSize = TGlobal.PAGESIZE;
        TBaseData objAssessUpType = new TBaseData();
        //数据绑定
        DataSet objds = DBClass.procedurePageQuery("select * from tBaseData where DataType=" + TGlobal.C_RightsGroup, "DataID", iCurPage, anpTask.PageSize, out iAllCount, out iAllPage);
        dgPower.DataSource = objds;
        dgPower.DataBind();
        objds.Dispose();
        
        anpTask.RecordCount = iAllCount;
    }
    #endregion

    #region 删除数据
    public void DelData()
    {
        string strID = "";
        //组合要删除的部门数据ID
        string delID = (Request.Form["chkID"] != null) ? Request.Form["chkID"].ToString() : "";

        char[] splitChar = { ',' };

        // Checkboxes sharing the name chkID post their checked values joined by commas, so 4,9,
        // becomes 4,9 after the trim. Nothing is deleted when none are checked.
        strID = delID.TrimEnd(splitChar);

        if (strID.Length != 0)
        {
            TBaseData ctrObj = new TBaseData();
            // A return of 0 counts as success: the flag is set and the form resubmitted so the
            // grid reloads. Any other value shows an alert instead.
            if (ctrObj.Delete(strID) == 0)
            {
                PG.Text = "ok";
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "aa", "<script language=javascript>document.forms[0].submit();</script>");
            }
            else
            {
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "aa", "<script language=javascript>alert('[错误提示]该数据可能正在被使用！');</script>");
            }
        }
    }
    #endregion

    #region 绑定
    /// <summary>
    /// 对本业务组绑定
    /// </summary>
    private void PowerBind()
    {
        // Binds the full group list without paging, unlike _BindData.
        TBaseData ctrobj=new TBaseData();
        DataSet objds= ctrobj.GetDataType(TGlobal.C_RightsGroup);
        dgPower.DataSource = objds;
        dgPower.DataBind();
    }
    #endregion

    #region 前台函数
    protected string myfun(object dataId)
    {
        if (TGlobal.HaveRight(this.Page, 11027, "M", ""))
        {
            // Builds a row's edit link only when the modify right is held. The random number makes
            // each URL distinct, and the script then sets the flag and submits so the grid
            // reloads.
            return "javascript:fnOpenModWinM('../js/modalWin.htm?page=../Config/PowerEmpEdit.aspx?UpDataType=updata&Id=" + dataId.ToString() + "&DataType=" + TGlobal.C_RightsGroup + "&rand=" + new Random().Next().ToString() + "','updata');document.all.PG.value='ok';document.forms[0].submit();";
        }
        else
        {
            return "";
        }
    }
    protected string myfunEnabled(object enabled)
    {
        // 0 maps to the first label, and any other value maps to the second.
        if (enabled.ToString() == "0")
        {
            return "禁用";
        }
        else
        {
            return "使用";
        }
    }

    #endregion

    #region 页面附带的操作
    private void btnAdd_Click(object sender, ImageClickEventArgs e)
    {
        this.AddData(TGlobal.C_RightsGroup);
    }
    public void AddData(int iDataType)
    {
        string strADD = "?UpDataType=add&DataType=" + TGlobal.C_RightsGroup;
        // Two startup scripts under distinct keys: one opens the add page, and the other sets the
        // refresh flag and resubmits. Reusing a key would drop the second script.
        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "gg", "<script language=javascript>fnOpenModWinM('../js/modalWin.htm?page=../Config/PowerEmpEdit.aspx" + strADD + "','sss');</script>");
        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "tt", "<script language=javascript>document.all.PG.value='ok';document.forms[0].submit();</script>");

    }
    private void anpTask_PageChanged(object src, PageChangedEventArgs e)
    {
        // Remembered so that a later refresh returns to this page instead of page 1.
        this.ViewState["Page"] = e.NewPageIndex.ToString();
        anpTask.CurrentPageIndex = e.NewPageIndex;
        _BindData(e.NewPageIndex);
    }

    private void btnDel_Click(object sender, ImageClickEventArgs e)
    {
        // Server-side check of the delete right, in addition to the browser block that ISPower
        // adds.
        if (!TGlobal.HaveRight(this.Page, 11027, "D", ""))
        {
            return;
        }
        this.DelData();
    }
    #endregion
    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.btnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.btnAdd_Click);
        this.btnDel.Click += new System.Web.UI.ImageClickEventHandler(this.btnDel_Click);
        this.anpTask.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.anpTask_PageChanged);
    }
    #endregion
}
