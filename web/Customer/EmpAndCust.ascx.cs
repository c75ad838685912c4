/*
 * Lists customers or suppliers in a paged grid with area, type, code and name search, opens a
 * detail window when a row is clicked, and deletes the checked rows. StartPage stores the base
 * Type filter in ViewState, the search handler extends it, and CutBind reads it back for each
 * page. Here _CustType 0 gives Type=1 and the customer type list, the reverse of CustShow.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;

public partial class Customer_EmpAndCust : UserControlBase
{
    /// <summary>
    /// Read by StartPage and ddlBind. Any value other than 0 gives the Type=0 filter and type list
    /// 14.
    /// </summary>
    protected int _CustType = 0;//0客户1供应商
    protected string _LabMangeStr;
    protected Com.Beldador.Storage.TCustomer cutSet;
    /// <summary>
    /// Lasts only for the request. ViewState["WhereStr"] carries it to later postbacks.
    /// </summary>
    private string WhereStr;

    #region 页面初始化
    protected override void OnInit(EventArgs e)
    {
        //初始化
        InitializeComponent();
        base.OnInit(e);
    }
    private void InitializeComponent()
    {
        this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
        this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
        this.AspNetPager1.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.AspNetPager1_PageChanged);
        this.IButDel.Click += new System.Web.UI.ImageClickEventHandler(this.IButDel_Click);
    }
    #endregion

   

    #region 搜索
    /// <summary>
    /// Rebuilds the base filter first so that repeated searches do not stack, then adds clauses as
    /// CustShow's search does, except that the name is matched against FullName.
    /// </summary>
    private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        
        StartPage();
        if (tbAreaID.Text != "")
        {
            cutSet = new TCustomer();
            String AreaIDStr = "";
            SqlDataReader rdoArea = cutSet.GetListArea(Convert.ToInt32(tbAreaID.Text));
            while (rdoArea.Read())
            {
                AreaIDStr = AreaIDStr + rdoArea["AreaID"] + ",";
            }
            rdoArea.Close();
            DBClass.CloseConnection();
            // At least one area row is expected, since with none the Substring length would be -1
            // and throw.
            AreaIDStr = AreaIDStr.Substring(0, AreaIDStr.Length - 1);
            this.WhereStr = this.WhereStr + " and AreaID in(" + AreaIDStr + ")";
        }
        if (ddlCustType.SelectedValue != "")
        {
            this.WhereStr = this.WhereStr + " and CustomerTypeID=" + ddlCustType.SelectedValue;
        }
        if (tbCoding.Text.Trim() != "")
        {
            this.WhereStr = this.WhereStr + " and CustNo like '%" + tbCoding.Text.Replace("'", "''") + "%'";
        }
        if (tbCustName.Text != "")
        {
            this.WhereStr = this.WhereStr + " and FullName like '%" + tbCustName.Text.Replace("'", "''") + "%'";
        }  
        this.ViewState["WhereStr"] = this.WhereStr;
        CutBind(1);
    }
    #endregion
    #region BindData
    /// <summary>
    /// Needs ViewState["WhereStr"] from StartPage or a search. The page size comes from
    /// TGlobal.PAGESIZE.
    /// </summary>
    private void CutBind(int iCurPage)
    {
        int RecordCount = 0;
        int PageCount=1;
        WhereStr = this.ViewState["WhereStr"].ToString();
        cutSet = new TCustomer();
        AspNetPager1.PageSize = TGlobal.PAGESIZE;
        DataSet sqlset = cutSet.GetCustList(WhereStr,iCurPage,AspNetPager1.PageSize,ref RecordCount,ref PageCount);
        DataGrid1.DataSource = sqlset;
        DataGrid1.DataBind();
        AspNetPager1.RecordCount = RecordCount;
    }
    private void AspNetPager1_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        // Sets the pager to the new page before rebinding. The page number is not saved anywhere
        // else.
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        CutBind(e.NewPageIndex);
    }
    #endregion

    #region DataGrid1控件
    private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
        {
            // After the modal window returns, the script loads this page's address again, which
            // starts the control over on a first load.
            TGlobal.DataGridBindMouseEvent(e, "javascript:fnOpenModWinM('../js/modalWin.htm?page=../Customer/CustomerMegShow.aspx?CutID=" + this.DataGrid1.DataKeys[e.Item.ItemIndex].ToString() + "','CustEditModl');self.location.href=self.location.href;");
        }
    }
    #endregion

    #region DDlBind
    /// <summary>
    /// Uses the cutSet left by CutBind, which is why Page_Load calls it after CutBind. The empty
    /// "不限" item is selected, so a search adds no type clause.
    /// </summary>
    private void ddlBind()
    {
        int type;
        if (_CustType == 0)
        {
            type = TGlobal.C_CustomerType;
        }
        else
        {
            type = 14;
        }
        this.ddlCustType.DataSource = cutSet.GetListClass(type);
        this.ddlCustType.DataTextField = "DataValue";
        this.ddlCustType.DataValueField = "DataID";
        this.ddlCustType.DataBind();
        this.ddlCustType.Items.Insert(0, new ListItem("不限", ""));
        this.ddlCustType.SelectedValue = "";
    }
    #endregion
    #region Page_Load
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            IButDel.Attributes.Add("onclick", "return confirm('是否取消删除！')");
            StartPage();
            CutBind(1);
            ddlBind();
        }
    }
    #endregion
    #region 删除客户
    private void IButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string SelIDs = "";
        if (Request.Form["chkID"] == null)
        {
            Response.Write("<script language=javascript>alert('请选择你要删除的内容！');history.go(-1);</script>");
            return;
        }
        string strPN = Request.Form["chkID"].ToString();
        SelIDs = strPN.TrimEnd(',');
        if (SelIDs.Length != 0 && IsIdList(SelIDs))
        {
            cutSet = new TCustomer();
            // A return of 0 counts as success, and the script then reloads the page from its
            // address.
            if (cutSet.Delete(SelIDs) == 0)
            {
               
                Response.Write("<script language=javascript>window.location.href=window.location.href;window.location.reload;</script>");
            }
            else
            {
                Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "LoginError", TGlobal.JavascriptAlertInfo(false, "删除失败！可能该客户还存在其他信息未被删除！"));
            }
        }
    }
    #endregion

    /// <summary>
    /// Every comma-separated piece must parse as an int after trimming, e.g. "4,9" passes and
    /// "4,,9" fails.
    /// </summary>
    private static bool IsIdList(string ids)
    {
        foreach (string id in ids.Split(','))
        {
            int n;
            if (!int.TryParse(id.Trim(), out n))
            {
                return false;
            }
        }
        return true;
    }

    #region StartPage
    /// <summary>
    /// Resets the filter to the Type clause alone. Unlike CustShow, it has no company, area or
    /// DelFlag condition.
    /// </summary>
    private void StartPage()
    {
        if (_CustType == 0)
        {
            this.WhereStr = "Type=1";
        }
        else
        {
            this.WhereStr = "Type=0";
        }
        ViewState["WhereStr"] = this.WhereStr;
    }
    #endregion
    public int CustType
    {
        get { return _CustType; }
        set { _CustType = value; }
    }

    /// <summary>
    /// Write-only. Sets both labels to the same text.
    /// </summary>
    public string LabMangeStr
    {
        set
        {
            this.LabMange1.Text = value;
            this.LabMange2.Text = value;
        }
    }

}
