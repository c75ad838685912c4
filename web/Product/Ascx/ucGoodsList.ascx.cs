/*
 * Lists goods of one kind (the InitType value) in a paged grid, filtered by a category tree, code,
 * name, model, spec and processing type, with row-detail popups, add/edit dialogs and soft
 * deletion. The host sets InitType, VisibleD, UnitDep, TreeRootName and Url, and Page_Load then
 * builds the tree, titles, filter lists and permission-driven button and column state once, and
 * rebinds the grid on every request. ViewState carries the current page and the chosen category
 * between postbacks. lbPower holds the permission code that every HaveRight check in the control
 * reads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Com.Beldador.Storage;
public class Product_Ascx_ucGoodsList : UserControlBase
{
    protected Label lblGoodsList1;
    protected Label lblGoodsList;
    protected TextBox lbType;
    protected Label lbPower;
    protected Label Label1;
    protected xImageButton.MouseImage btnAdd;
    protected xImageButton.MouseImage btnDel;
    protected xImageButton.MouseImage btnClose;
    protected Label lblGoodsType;
    protected Label lblCurGoodsType;
    protected Config_TreeView tvGoodsType;
    protected TextBox txNO;
    protected TextBox txName;
    protected DropDownList ddlModal;
    protected DropDownList ddlSpec;
    protected Label lblProcType;
    protected DropDownList ddlProcType;
    protected ImageButton btnQuery;
    protected Label lblGoodsListHas;
    protected DataGrid dgProducts;
    protected TextBox PG;
    protected Wuqi.Webdiyer.AspNetPager AspNetPager1;

    /// <summary>
    /// Selected category id as text; the empty string means no category, which _BindData sends as
    /// 0.
    /// </summary>
    private string _ClassID = "";
    private string _ClassName;
    private int _InitType;
    private int _PageSize;
    private string _TreeRootName;
    private int _VisibleD;
    private int _UnitDep;
    private string _Url;

    private void _BindData()
    {
        // Requires ViewState["CurPage"] to be set already, which Page_Load does on first load and
        // the pager handler does on page change.
        int CurPage = Convert.ToInt32(ViewState["CurPage"].ToString());
        int RowCount = 0, AllPage = 0;

        TProduct clsObj = new TProduct();
        clsObj.GoodsType = this._InitType;
        // Both drop-downs must have a selected item with an integer value, which the inserted "0"
        // entries guarantee after _BindQueryCondition.
        DataSet ds = clsObj.getList(Convert.ToInt32(_ClassID.Equals("") ? "0" : _ClassID), txNO.Text.Trim(), txName.Text.Trim(),
            Convert.ToInt32(ddlModal.SelectedItem.Value), Convert.ToInt32(ddlSpec.SelectedItem.Value), ddlProcType.SelectedItem.Value,
            CurPage, out RowCount, out AllPage);
        dgProducts.DataSource = ds;
        dgProducts.DataBind();
        // RecordCount and PageSize are set before CustomInfoText is built, so PageCount reflects
        // the new row count.
        AspNetPager1.RecordCount = RowCount;
        AspNetPager1.PageSize = TGlobal.PAGESIZE;
        AspNetPager1.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", AspNetPager1.CurrentPageIndex, AspNetPager1.PageCount,
          AspNetPager1.RecordCount, AspNetPager1.PageSize);
    }

    private void _BindGoodsTypeTree()
    {
        tvGoodsType.TableName = "tBaseDataTree";
        tvGoodsType.ParentIDColName = "ParentDataID";
        tvGoodsType.IDColName = "DataID";
        tvGoodsType.NameColnm = "DataValue";
        tvGoodsType.CheckBox = false;
        tvGoodsType.Expanded = true;
        tvGoodsType.IsCreatTree = true;
        tvGoodsType.MyUrl = this._Url;
        tvGoodsType.RootName = this._TreeRootName;
        // Restricts the tree to nodes whose DataType equals InitType, so each goods kind shows its
        // own category tree.
        tvGoodsType.Swhere = " and DataType = " + this._InitType.ToString();
    }

    private void _BindQueryCondition()
    {
        int ModelType = 0, SpecType = 0;

        // Chooses the model and spec base-data types and the permission code for the goods kind;
        // for an InitType outside 0 to 4, both types stay 0 and lbPower keeps its markup value.
        switch (this._InitType)
        {
            case 0:
                ModelType = TGlobal.C_MaterModel;
                SpecType = TGlobal.C_MaterSpec;
                lbPower.Text = "12003";
                break;
            case 1:
                ModelType = TGlobal.C_MidProcModel;
                SpecType = TGlobal.C_MidProcSpec;
                lbPower.Text = "12002";
                break;
            case 2:
                ModelType = TGlobal.C_ProcModel;
                SpecType = TGlobal.C_ProcSpe;
                lbPower.Text = "12001";
                break;
            case 3:
                ModelType = TGlobal.C_PackModel;
                SpecType = TGlobal.C_PackSpe;
                lbPower.Text = "12007";
                break;
            case 4:
                ModelType = TGlobal.C_OfficeModel;
                SpecType = TGlobal.C_OfficeSpe;
                lbPower.Text = "12008";
                break;

        }

        TBaseData clsObj = new TBaseData();
        clsObj.DataType = ModelType;
        ddlModal.DataSource = clsObj.getList();
        ddlModal.DataBind();
        // The "==不限==" entry with value 0 is inserted after binding so it stays first and means no
        // model filter.
        ddlModal.Items.Insert(0, new ListItem("==不限==", "0"));
        clsObj.DataType = SpecType;
        ddlSpec.DataSource = clsObj.getList();
        ddlSpec.DataBind();
        ddlSpec.Items.Insert(0, new ListItem("==不限==", "0"));
    }

    private void _BindTitleData()
    {
        string TypeName = TGlobal.GoodsTypeName(this._InitType);
        lblGoodsType.Text = TypeName;
        lblGoodsList.Text = TypeName;
        lblGoodsList1.Text = TypeName;
    }

    private void AspNetPager1_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        // The pager's index and ViewState are both updated before rebinding, because _BindData
        // reads the page from ViewState.
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        ViewState["CurPage"] = e.NewPageIndex;
        _BindData();
    }

    /// <summary>
    /// Keeps only the comma-separated parts that parse as integers and rejoins them, so only digits
    /// and commas reach the SQL condition; " 3, x,7" becomes "3,7" and input with no valid ids
    /// gives "".
    /// </summary>
    private string _SafeIdList(string ids)
    {
        StringBuilder sb = new StringBuilder();
        foreach (string s in ids.Split(','))
        {
            int id;
            if (int.TryParse(s.Trim(), out id))
            {
                if (sb.Length > 0)
                {
                    sb.Append(",");
                }
                sb.Append(id.ToString());
            }
        }
        return sb.ToString();
    }

    private void btnDel_Click(object sender, ImageClickEventArgs e)
    {
        // Re-checks the delete right on the server, since the client-side onclick block only stops
        // the click in the browser.
        if (!TGlobal.HaveRight(Page, Convert.ToInt32(lbPower.Text), "D", ""))
        {
            return;
        }
        // chkID is the posted value of the checked row boxes; with none checked nothing happens
        // and no message is shown.
        if (Request.Form["chkID"] != null)
        {
            TProduct clsObj = new TProduct();
            string ids = _SafeIdList(Request.Form["chkID"].ToString());
            // Sets DelFlag to 0 on the selected rows; an empty id list skips the update and yields
            // -1, so it is reported as a failure.
            int result = ids == "" ? -1 : clsObj.Update("DelFlag=0", "GoodsID in (" + ids + ")");
            // Only a return value of 0 counts as success; only then is the grid rebound.
            if (result == 0)
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "jsDelOK", TGlobal.JavascriptAlertInfo(true, "成功删除选择的资料。"));
                _BindData();
            }
            else
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "jsDelErr", TGlobal.JavascriptAlertInfo(false, "删除资料失败。"));
            }
        }
    }

    private void btnQuery_Click(object sender, ImageClickEventArgs e)
    {

    }

    /// <summary>
    /// 绑定DataGird事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void dgProducts_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Rows get the click-to-view behaviour only for users with the query right; the first cell
        // is taken as the goods id.
        if (TGlobal.HaveRight(Page, Convert.ToInt32(lbPower.Text), "Q", ""))
        {
            TGlobal.DataGridBindMouseEvent(e, "fnOpenModWinM('../js/modalWin.htm?page=../Product/ProductShow.aspx?ID=" + e.Item.Cells[0].Text + "&GoodsType=" + _InitType.ToString() + "','as');");
        }
    }

    public string ImgBind(string Big, string Small)
    {
        // Returns the "暂无..." placeholder when there is no large image; otherwise the small image
        // is shown as a link that opens the large one in a new window.
        string str = "暂无...";
        if (Big != "")
        {
            str = "<a href='../images/Product/" + Big + "' target=_blank><img src='../images/Product/" + Small + "' border=0></a>";
        }
        return str;
    }

    protected override void OnInit(EventArgs e)
    {
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        InitializeComponent();
        // Event handlers are wired in InitializeComponent before base.OnInit runs.
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        // 
        // btnDel
        // 
        this.btnDel.Click += new System.Web.UI.ImageClickEventHandler(this.btnDel_Click);
        this.btnQuery.Click +=new System.Web.UI.ImageClickEventHandler(btnQuery_Click);
        this.dgProducts.ItemDataBound +=new DataGridItemEventHandler(dgProducts_ItemDataBound);
        this.AspNetPager1.PageChanged +=new Wuqi.Webdiyer.PageChangedEventHandler(this.AspNetPager1_PageChanged);
    }

    /// <summary>
    /// Must run after _BindQueryCondition, because the VisibleD and UnitDep branches overwrite the
    /// permission code it set; when both are 1, the UnitDep code is the one kept.
    /// </summary>
    private void ISPower()
    {
        if (this._VisibleD == 1)
        {

            lbPower.Text = "12004";



            foreach (DataGridColumn dgc in dgProducts.Columns)
            {

                // Columns are matched by header text, so renaming a header in the markup breaks
                // these lookups.
                if (dgc.HeaderText == "修改")
                {

                    dgc.Visible = false;

                    break;

                }

            }

        }


        if (this._UnitDep == 1)
        {

            lbPower.Text = "12006";



            foreach (DataGridColumn dgc in dgProducts.Columns)
            {

                if (dgc.HeaderText == "单位换算")
                {

                    dgc.Visible = true;



                    break;

                }

            }

            foreach (DataGridColumn dgc in dgProducts.Columns)
            {

                if (dgc.HeaderText == "修改")
                {

                    dgc.Visible = false;



                    break;

                }

            }

        }


        // Without the query right, a missing EmpID session redirects to the error page; otherwise
        // the window is closed by script and the response is ended.
        if (!TGlobal.HaveRight(Page, Convert.ToInt32(lbPower.Text), "Q", ""))
        {

            if (Session["EmpID"] == null)
            {

                Response.Redirect(TGlobal.C_Error_Page);

            }
            else
            {


                Response.Write("<script language=javascript>alert('对不起！你没有权限...');window.close();</script>");
                Response.End();

                return;



            }

        }



        // A missing add or delete right replaces the button's onclick with an alert that cancels
        // the click; for delete this replaces the confirm set in Page_Load.
        if (!TGlobal.HaveRight(Page, Convert.ToInt32(lbPower.Text), "A", ""))
        {

            btnAdd.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");

        }



        // Without the modify right, the edit column is always hidden, plus the price or
        // unit-conversion column when VisibleD or UnitDep is 1.
        if (!TGlobal.HaveRight(Page, Convert.ToInt32(lbPower.Text), "M", ""))
        {

            if (this._VisibleD == 1)
            {

                foreach (DataGridColumn dgc in dgProducts.Columns)
                {

                    if (dgc.HeaderText == "价格修改")
                    {

                        dgc.Visible = false;

                        break;

                    }

                }

            }



            if (this._UnitDep == 1)
            {

                foreach (DataGridColumn dgc in dgProducts.Columns)
                {

                    if (dgc.HeaderText == "单位换算")
                    {

                        dgc.Visible = false;

                        break;

                    }

                }

            }



            foreach (DataGridColumn dgc in dgProducts.Columns)
            {

                if (dgc.HeaderText == "修改")
                {

                    dgc.Visible = false;



                    break;

                }

            }

        }



        if (!TGlobal.HaveRight(Page, Convert.ToInt32(lbPower.Text), "D", ""))
        {

            btnDel.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");

        }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        // The following steps run on every request, postbacks included.
        btnClose.Attributes.Add("onclick", "window.close();");
        StringBuilder Script = new StringBuilder();
        Script.Append("<script language=javascript>function JumpEdit(ID)");
        Script.Append("{");
        // lbType holds InitType as text; the dialog result 'edited' resubmits the form so the grid
        // shows the change.
        Script.Append("var result = fnOpenModWinM1('../Product/ProductEdit.aspx?GoodsType=" + lbType.Text + "&objID='+ID,'');");
        Script.Append("if(result!='edited'){return false;}else{document.forms[0].submit();}");
        Script.Append("}</script>");
        Page.ClientScript.RegisterStartupScript(GetType(), "eee", Script.ToString());
        // Label1 is set to "1" by the VisibleD setter, which makes column index 9 visible.
        if (Label1.Text == "1")//可修改价格
        {
            dgProducts.Columns[9].Visible = true;
        }

        // A non-empty posted "id" selects a new category and is kept in ViewState; an empty one
        // restores the saved category or clears it; with no "id" field, _ClassID keeps whatever
        // value it already holds.
        if (Request.Form["id"] != null)
        {
            if (Request.Form["id"].ToString() != "")
            {
                _ClassID = Request.Form["id"];
                ViewState["ClassID"] = _ClassID;
            }
            else if (ViewState["ClassID"] != null)
                _ClassID = ViewState["ClassID"].ToString();
            else
                _ClassID = "";
        }

        if (!_ClassID.Equals(""))
        {
            // The category id must be an integer string here, since it is parsed with int.Parse.
            lblCurGoodsType.Text = new TGoodsType(int.Parse(_ClassID), _InitType).GetTypeFullName();
        }

        if (!IsPostBack)
        {
            ViewState["CurPage"] = "1";
            // Set before ISPower so a missing delete right can overwrite this confirm with the
            // denial alert.
            btnDel.Attributes.Add("onclick", "if(!confirm('真的要删除吗？')){return false;}");

            _BindTitleData();
            _BindGoodsTypeTree();
            _BindQueryCondition();

            ISPower();
            btnAdd.Attributes.Add("onclick", "var result = fnOpenModWinM1('../Product/ProductEdit.aspx?GoodsType=" + _InitType.ToString() + "','');if(result!='edited'){return false;}else{document.forms[0].submit();}");
        }
        // Rebinding on every request makes filter changes take effect on any postback, including
        // the query button whose handler is empty.
        this._BindData();
    }

    public string ClassID
    {
        get { return _ClassID; }
        set { _ClassID = value; }
    }

    public string ClassName
    {
        get { return _ClassName; }
        set { _ClassName = value; }
    }

    public int InitType
    {
        get { return _InitType; }
        // Also writes the value into lbType, which the JumpEdit script in Page_Load reads.
        set { _InitType = value; lbType.Text = value.ToString(); }
    }

    public int PageSize
    {
        get
        {
            return this._PageSize;
        }
        set
        {
            this._PageSize = value;
        }
    }

    public string TreeRootName
    {
        get { return _TreeRootName; }
        set { _TreeRootName = value; ; }
    }

    public int UnitDep
    {
        get
        {
            return this._UnitDep;
        }
        set
        {

            this._UnitDep = value;

        }
    }

    public string Url
    {
        get { return _Url; }
        set { _Url = value; }
    }

    public int VisibleD
    {
        get
        {
            return this._VisibleD;
        }
        set
        {
            // Records the value in Label1 for Page_Load and hides the add and delete buttons
            // whenever the property is set, whatever the value.
            this._VisibleD = value;
            this.Label1.Text = value.ToString();
            this.btnAdd.Visible = false;
            this.btnDel.Visible = false;
        }
    }
    protected System.Web.Profile.DefaultProfile Profile
    {
        // Typed access to the request's profile, cast to DefaultProfile.
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance;
        }
    }
}
