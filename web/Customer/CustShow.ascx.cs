/*
 * Lists the customers or suppliers of the employee's company in a paged grid, filtered by an area
 * tree and search fields, and lets the user add, edit, soft-delete or pick records through modal
 * windows. StartPage builds the base filter, the search handler extends it, and the result is
 * saved in ViewState for CutBind to read, so paging and refreshes reuse the last filter. The
 * CustType, ISRadio, SearchType and PriceDE values are read during the first load. They decide the
 * Type clause, the power code that ISPower checks, which grid columns show and which pages the
 * client scripts open. A modal window that returns a value triggers a postback, and Page_Load
 * turns that postback into a rebind of the saved page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Com.Beldador.Storage;
using ZDClass;
using Wuqi.Webdiyer;


public partial class Customer_CustShow : UserControlBase
{
   
    /// <summary>
    /// Besides the Type clause, this value picks the power code, the type list for the dropdown,
    /// and the detail and edit pages that the scripts open.
    /// </summary>
    protected int _CustType = 0;//1客户0供应商
    /// <summary>
    /// A value of 1 shows grid column 0 and hides column 1 on first load.
    /// </summary>
    private int _ISRadio = 0;//单选还是多选0多选1单选
    /// <summary>
    /// A value of 1 shows the IButOk pick button, and any other value shows grid column 7 instead.
    /// </summary>
    protected int _SearchType = 0;//0搜索1选择
    /// <summary>
    /// A value of 1 shows the 价格配置 column and hides 修改 on first load, unless ISPower hides 价格配置
    /// again.
    /// </summary>
    private int _PriceDE = 0;//价格配置
    private Database db = new Database();
    private DataSet ds = new System.Data.DataSet();
    /// <summary>
    /// SQL condition text that lasts only for the request, so it is copied into
    /// ViewState["WhereStr"], and CutBind reads it from there.
    /// </summary>
    protected string WhereStr;
    protected string _LabMangeStr;
    /// <summary>
    /// Reassigned before use by each handler that queries. ddlBind uses the instance that CutBind
    /// left here.
    /// </summary>
    protected Com.Beldador.Storage.TCustomer cutSet;
    #region 权限
    /// <summary>
    /// Applies the rights for the power code in lbPower, so lbPower.Text must already be set.
    /// Without "Q", it redirects to the error page when no employee is in session, and otherwise
    /// shows an alert, closes the window and ends the response. A missing "A" or "D" only rewrites
    /// that button's client click into an alert that returns false. A missing "M" hides the 修改
    /// column and, in price mode, the 价格配置 column.
    /// </summary>
    private void ISPower()
    {
        int iPower = Convert.ToInt32(this.lbPower.Text);
        if (!TGlobal.HaveRight(this.Page, iPower, "Q", ""))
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
        if (!TGlobal.HaveRight(this.Page, iPower, "A", ""))
        {
            // ISPower runs after Page_Load has set this button's click script, so this Add
            // replaces that script.
            btnAdd.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page, iPower, "M", ""))
        {
            foreach (DataGridColumn dgc in this.DataGrid1.Columns)
            {
                if (dgc.HeaderText == "修改")
                {
                    dgc.Visible = false;
                    break;
                }
            }
            if(_PriceDE==1){
                 foreach (DataGridColumn dgc in this.DataGrid1.Columns)
                 {
                     if (dgc.HeaderText == "价格配置")
                     {
                         dgc.Visible = false;
                         break;
                     }
                 }
            }
        }
        if (!TGlobal.HaveRight(this.Page, iPower, "D", ""))
        {
            IButDel.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        TGlobal.HaveRight(this.Page, iPower, "C", "");
    }
    #endregion
    #region 页面初始化
    /// <summary>
    /// Handlers are attached before base.OnInit so that they are in place before postback events
    /// are raised.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        //初始化
        InitializeComponent();
        base.OnInit(e);
    }
    private void InitializeComponent()
    {
        this.IButDel.Click += new System.Web.UI.ImageClickEventHandler(this.IButDel_Click);
        this.IButOk.Click += new System.Web.UI.ImageClickEventHandler(this.IButOk_Click);
        this.BtnSerch.Click += new System.Web.UI.ImageClickEventHandler(this.BtnSerch_Click);
        this.TreeView1.SelectedIndexChange += new Microsoft.Web.UI.WebControls.SelectEventHandler(this.TreeView1_SelectedIndexChange);
        this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);
        this.AspNetPager1.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.AspNetPager1_PageChanged);
    }
    #endregion

    /// <summary>
    /// Scripts are registered on every request. Rights, filters and grid setup run only on first
    /// load. A later request rebinds only when a modal result has put "ok" into PG, and it then
    /// reloads the page number saved in ViewState.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
        // Startup scripts are not kept across postbacks, so EditClick and AddClick have to be
        // registered on every request.
        EditJS();
        if (!IsPostBack)
        {
            txCompID.Value = Session["CompID"].ToString();
            // Loads every area row. AddTreeRoot and AddTree then pick rows by parent to build the
            // tree.
            ds = db.SelectDataBase("select * from tArea");
            AddTreeRoot(null, TreeView1);
            this.btnAdd.Attributes.Add("onclick", "AddClick();return false;");
            // lbPower must be set before the rights checks below. Its text survives postbacks for
            // the checks in the grid and delete handlers.
            if (_CustType == 0)
            {
                lbPower.Text = "13005";
                txCustType.Value = "0";
            }
            else
            {
                lbPower.Text = "19001";
                txCustType.Value = "1";
            }
            // ISPower replaces this with its alert when the "D" right is missing.
            IButDel.Attributes.Add("onclick", "return confirm('确定要删除吗？')");
            // Page number that is reloaded when a modal result triggers a rebind.
            // AspNetPager1_PageChanged keeps it current.
            this.ViewState["page"] = "1";
            if (_SearchType == 1)
            {
                this.IButOk.Visible = true;
            }else{
                DataGrid1.Columns[7].Visible = true; 
            }
            if (_ISRadio == 1)
            {
                DataGrid1.Columns[0].Visible = true;
                DataGrid1.Columns[1].Visible = false;
            }
            // Without the query right, ISPower redirects or ends the response before any filter or
            // data is loaded.
            if (!TGlobal.HaveRight(this.Page, Convert.ToInt32(this.lbPower.Text), "Q", ""))
            {
                ISPower();
                return;
            }
            // StartPage stores the filter that CutBind reads. ddlBind comes last because it uses
            // the cutSet that CutBind assigned.
            StartPage();
            CutBind(1);
            ddlBind();
            // Price mode shows the price column and hides the edit column. ISPower runs afterwards
            // and can still hide the price column.
            if(_PriceDE==1){
                 foreach (DataGridColumn dgc in this.DataGrid1.Columns)
                 {
                     if (dgc.HeaderText == "价格配置")
                     {
                         dgc.Visible = true;
                         break;
                     }
                 }
                 foreach (DataGridColumn dgc in this.DataGrid1.Columns)
                 {
                     if (dgc.HeaderText == "修改")
                     {
                         dgc.Visible = false;
                         break;
                     }
                 }
            }
            ISPower();
          
        }
        // The modal scripts set "ok" just before submitting the form. Clearing it stops the next
        // postback from rebinding again.
        if (PG.Text == "ok")
        {
            PG.Text = "";
            CutBind(Convert.ToInt32(ViewState["page"]));
        }
    }
    #region 添加脚本
    /// <summary>
    /// Builds two client functions. EditClick(ID) opens CustomerAE.aspx for an existing record, and
    /// AddClick opens it for a new one with the company id. When _CustType is not 1, both add
    /// Type=0 to the address. A non-null, non-empty modal result puts "ok" into PG and submits the
    /// form.
    /// </summary>
    private void EditJS()
    {
        this.btnClose.Attributes.Add("onclick", "window.close();");
        StringBuilder Jscript = new StringBuilder();
        Jscript.Append("<script language=javascript>");
        Jscript.Append("function EditClick(ID)");
        Jscript.Append("{");
        if (_CustType == 1)
        {
            Jscript.Append("var RE=fnOpenModWinM('../js/modalWin.htm?page=../Customer/CustomerAE.aspx?CutID='+ID,'window');");
        }
        else
        {
            Jscript.Append("var RE=fnOpenModWinM('../js/modalWin.htm?page=../Customer/CustomerAE.aspx?Type=0&CutID='+ID,'window');");
        }
        Jscript.Append("if(RE!=null){");
        Jscript.Append("if(RE!=''){document.all." + PG.ClientID + ".value='ok';document.forms[0].submit();}}");
        Jscript.Append("}");
        Jscript.Append("function AddClick()");
        Jscript.Append("{");
        if (_CustType == 1)
        {
            // The client id CustShow1_txCompID is written out in full, so the script only finds
            // the field when this control's ID is CustShow1.
            Jscript.Append("var RE=fnOpenModWinM('../js/modalWin.htm?page=../Customer/CustomerAE.aspx?CompID='+document.all.CustShow1_txCompID.value,'CustAddModl');");
        }
        else
        {
            Jscript.Append("var RE=fnOpenModWinM('../js/modalWin.htm?page=../Customer/CustomerAE.aspx?Type=0&CompID='+document.all.CustShow1_txCompID.value,'CustAddModl');");
        }
        Jscript.Append("if(RE!=null){if(RE!=''){");
        Jscript.Append("document.all." + PG.ClientID + ".value='ok';document.forms[0].submit();}}");
        Jscript.Append("}");
        Jscript.Append("</script>");
        // Registering under the key "aaa" with this control's type adds the block once per
        // request.
        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "aaa", Jscript.ToString());
    }
    #endregion
    #region BINDDATA
    /// <summary>
    /// Fills the type dropdown with DataValue as text and DataID as value, then puts "不限" with an
    /// empty value first. An empty selection adds no type clause in the search handler.
    /// </summary>
    private void ddlBind()
    {
        int type;
        if (_CustType == 1)
        {
            type = TGlobal.C_CustomerType;
        }
        else
        {
            type = TGlobal.C_ProviderType;
        }
        this.ddlCustType.DataSource = cutSet.GetListClass(type);
        this.ddlCustType.DataTextField = "DataValue";
        this.ddlCustType.DataValueField = "DataID";
        this.ddlCustType.DataBind();
        this.ddlCustType.Items.Insert(0, new ListItem("不限", ""));
    }
    #endregion

    #region DataGrid
    /// <summary>
    /// Only data rows get a click handler, and only when the user has the query right. The row's
    /// DataKeys entry becomes the CutID of the detail page: CustomerMegShow.aspx for customers and
    /// ProviderShow.aspx for suppliers.
    /// </summary>
    private void DataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
        {
            if (TGlobal.HaveRight(this.Page, Convert.ToInt32(this.lbPower.Text), "Q", ""))
            {
                if (_CustType == 1)
                {
                    TGlobal.DataGridBindMouseEvent(e, "javascript:fnOpenModWinM('../js/modalWin.htm?page=../Customer/CustomerMegShow.aspx?CutID=" + DataGrid1.DataKeys[e.Item.ItemIndex].ToString() + "','CustEditModl')");
                }
                else
                {
                    TGlobal.DataGridBindMouseEvent(e, "javascript:fnOpenModWinM('../js/modalWin.htm?page=../Customer/ProviderShow.aspx?CutID=" + DataGrid1.DataKeys[e.Item.ItemIndex].ToString() + "','CustEditModl')");
                }
            }
        }
    }
    #endregion
    #region 关闭按钮
    /// <summary>
    /// Returns the checked record to the opener. CustomerID, FullName, LinkMobile, AreaID and
    /// SendGoodsAdd are joined with commas into window.returnValue, and then the window closes.
    /// When nothing is checked, the user only gets an alert and goes back.
    /// </summary>
    private void IButOk_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string SelIDs = "";
        string sCus="";
        if (Request.Form["chkID"] == null)
        {
            Response.Write("<script language=javascript>alert('请选择某个客户！');history.go(-1);</script>");
            return;
        }
        string strPN = Request.Form["chkID"].ToString();
        // Checked values arrive joined by commas, and the trailing comma is dropped, e.g. "17,"
        // becomes "17".
        SelIDs = strPN.TrimEnd(',');
        if (SelIDs.Length != 0 && IsIdList(SelIDs))
        {
            cutSet = new TCustomer();
            SqlDataReader rdo = cutSet.CustList(_CustType," and CustomerID=" + SelIDs + "");
            // Only the first row read goes into the result.
            if (rdo.Read())
            {
                sCus = sCus + rdo["CustomerID"] + "," + rdo["FullName"] + "," + rdo["LinkMobile"] + "," + rdo["AreaID"] + "," + rdo["SendGoodsAdd"];
            }
            rdo.Close();
            DBClass.CloseConnection();
            Response.Write("<script language=javascript>var proList='" + sCus + "';window.returnValue=proList;window.close();</script>");
        }
    }
    #endregion
    #region 搜索按钮
    //搜索
    private void BtnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Starts again from the base filter so that earlier search terms do not pile up, then adds
        // one clause for each filled field. The area picked in the tree is already part of the
        // base filter.
        StartPage();
        if (tbEmpID.Text != "")
        {
            // Text that is not a number makes Convert.ToInt32 throw a FormatException.
            this.WhereStr = this.WhereStr + " and EmpID=" + Convert.ToInt32(tbEmpID.Text);
        }
        if (tbAreaID.Text != "")
        {
            cutSet = new TCustomer();
            String AreaList = "";
            SqlDataReader rdoArea = cutSet.GetListArea(Convert.ToInt32(tbAreaID.Text));
            while (rdoArea.Read())
            {
                AreaList = AreaList + rdoArea["AreaID"] + ",";
            }
            rdoArea.Close();
            DBClass.CloseConnection();
            // Areas 3, 5 and 8 build "3,5,8,", and cutting the last character gives "AreaID
            // in(3,5,8)". At least one row is expected, since with none Substring would get a
            // length of -1 and throw.
            AreaList = AreaList.Substring(0, AreaList.Length - 1);
            this.WhereStr = this.WhereStr + " and AreaID in(" + AreaList + ")";
        }
        if (ddlCustType.SelectedValue != "")
        {
            this.WhereStr = this.WhereStr + " and CustomerTypeID=" + ddlCustType.SelectedValue;
        }
        if (tbCoding.Text.Trim() != "")
        {
            // Quotes are doubled so the typed text stays inside the LIKE literal, and the pattern
            // matches it anywhere in CustNo.
            this.WhereStr = this.WhereStr + " and CustNo like '%" + tbCoding.Text.Replace("'", "''") + "%'";
        }
        if (tbCustName.Text != "")
        {
            this.WhereStr = this.WhereStr + " and ShortName like '%" + tbCustName.Text.Replace("'", "''") + "%'";
        }
        // Saved so that paging and modal refreshes keep this search.
        this.ViewState["WhereStr"] = this.WhereStr;
        CutBind(1);
    }
    #endregion
    #region StartPage
    /// <summary>
    /// Sets the base filter to the employee's company, the area picked in the tree if any,
    /// DelFlag=1 and this list's Type. Customers are scoped by rights: power 11041 sees the whole
    /// company, otherwise 19009 limits rows to those whose MangerID is the employee, and otherwise
    /// to those whose EmpID is the employee. Suppliers always see the whole company.
    /// </summary>
    private void StartPage()
    {
        TCustomer c = new TCustomer();
        // Session["EmpID"] must be present, because ToString on a missing entry throws.
        String CompID = c.GetCompID(Session["EmpID"].ToString());

        if (_CustType == 1)
        {
            if (TGlobal.HaveRight(this.Page, 11041, "Q", ""))
            {
                if (txAreaID.Value != "")
                {
                    // getAreaClassStr supplies the text placed inside in(...) for the area held in
                    // txAreaID.
                    this.WhereStr = "CompID = " + CompID + " and AreaID in(" + c.getAreaClassStr(txAreaID.Value) + ") and DelFlag=1 and Type=1";
                }
                else
                {
                    this.WhereStr = "CompID = " + CompID + " and DelFlag=1 and Type=1";
                }
            }
            else if (TGlobal.HaveRight(this.Page, 19009, "Q", ""))
            {
                if (txAreaID.Value != "")
                {
                    this.WhereStr = "CompID = " + CompID + " and AreaID in(" + c.getAreaClassStr(txAreaID.Value) + ") and MangerID=" + Session["EmpID"].ToString() + " and DelFlag=1 and Type=1";
                }
                else
                {
                    this.WhereStr = "CompID = " + CompID + " and MangerID=" + Session["EmpID"].ToString() + " and DelFlag=1 and Type=1";
                }
            }
            else
            {
                if (txAreaID.Value != "")
                {
                    this.WhereStr = "CompID = " + CompID + " and AreaID in(" + c.getAreaClassStr(txAreaID.Value) + ") and EmpID=" + Session["EmpID"].ToString() + " and DelFlag=1 and Type=1";
                }
                else
                {
                    this.WhereStr = "CompID = " + CompID + " and EmpID=" + Session["EmpID"].ToString() + " and DelFlag=1 and Type=1";
                }
            }
        }
        else
        {
            if (txAreaID.Value != "")
            {
                this.WhereStr = "CompID = " + CompID + " and AreaID in(" + c.getAreaClassStr(txAreaID.Value) + ") and DelFlag=1 and Type=0";
            }
            else
            {
                this.WhereStr = "CompID = " + CompID + " and DelFlag=1 and Type=0";
            }
        }
        ViewState["WhereStr"] = this.WhereStr;
    }
    #endregion
    #region 树型菜单
    //左侧取区域树型菜单方法
    private void AddTree(int ParentID, Microsoft.Web.UI.WebControls.TreeNode child, Microsoft.Web.UI.WebControls.TreeView Tr)
    {
        // Adds each area row whose ParentAreaID equals ParentID under the given node, or at the
        // top when child is null, then recurses into that row. For example, areas 2 and 3 with
        // parent 1 become children of node 1 before their own children are added.
        DataView dv_child = new DataView(ds.Tables[0]);
        dv_child.RowFilter = "ParentAreaID = " + ParentID.ToString();
        foreach (DataRowView drv_child in dv_child)
        {
            Microsoft.Web.UI.WebControls.TreeNode child_child = new Microsoft.Web.UI.WebControls.TreeNode();
            child_child.Text = drv_child["AreaName"].ToString();
            // NodeData carries the AreaID that the selection handler copies into txAreaID.
            child_child.NodeData = drv_child["AreaID"].ToString();
            if (child == null)
            {
                Tr.Nodes.Add(child_child);
                AddTree(int.Parse(drv_child["AreaID"].ToString()), child_child, Tr);
            }
            else
            {
                child.Nodes.Add(child_child);
                AddTree(int.Parse(drv_child["AreaID"].ToString()), child_child, Tr);
            }
        
        }
    }
    //左侧取区域树型菜单方法
    private void AddTreeRoot(Microsoft.Web.UI.WebControls.TreeNode child, Microsoft.Web.UI.WebControls.TreeView Tr)
    {
        // Rows with an empty ParentAreaID become top nodes, and a DBNull also converts to an empty
        // string here. AddTree then fills everything below each top node.
        DataView dv_child = new DataView(ds.Tables[0]);
        foreach (DataRowView drv_child in dv_child)
        {
            Microsoft.Web.UI.WebControls.TreeNode child_child = new Microsoft.Web.UI.WebControls.TreeNode();
            child_child.Text = drv_child["AreaName"].ToString();
            child_child.NodeData = drv_child["AreaID"].ToString();
            if (child == null)
            {
                if (drv_child["ParentAreaID"].ToString() == "")
                {
                    Tr.Nodes.Add(child_child);
                    AddTree(int.Parse(drv_child["AreaID"].ToString()), child_child, Tr);
                }
            }
            else
            {
                child.Nodes.Add(child_child);
                AddTree(int.Parse(drv_child["AreaID"].ToString()), child_child, Tr);
            }

        }
    }
    private void TreeView1_SelectedIndexChange(object sender, Microsoft.Web.UI.WebControls.TreeViewSelectEventArgs e)
    {
        // Stores the picked area in txAreaID, rebuilds the base filter with it and shows page 1.
        // Search terms are dropped because StartPage starts over.
        Microsoft.Web.UI.WebControls.TreeNode tn = TreeView1.GetNodeFromIndex(e.NewNode);
        txAreaID.Value = tn.NodeData;
        StartPage();
        CutBind(1);
    }
    #endregion
    #region 返回值
    /// <summary>
    /// Builds the return script for one record. Eleven fields are joined with commas, followed by
    /// the unpaid amount, which is CountAllMoney minus PayMoney from SelectCustPay, or "0" when
    /// that query returns no row. For example, 1500 and 400 append ",1100". JsEncode keeps the text
    /// inside the double-quoted script string.
    /// </summary>
    public string ClickMethod(int ID)
    {
        string LogStr = "";
        string MondyStr = "0";
        cutSet = new TCustomer();
        SqlDataReader rdo = cutSet.CustList(_CustType, " and C.CustomerID=" + ID);
        if (rdo.Read())
        {
            LogStr = LogStr + rdo["CustomerID"]+","+rdo["ShortName"] + "," + rdo["LinkMobile"] + "," + rdo["AreaID"] + "," + rdo["SendGoodsAdd"]+ "," + rdo["EmpID"] + "," + rdo["EmpName"] + "," + rdo["LinkMan"] + "," + rdo["CorpMobile"]+ "," + rdo["IndentTime"] + "," + rdo["CreditMondy"];
        }
        rdo.Close();
        DBClass.CloseConnection();
        SqlDataReader rdoMa = cutSet.SelectCustPay(ID);
        if (rdoMa.Read())
        {
            MondyStr = (Convert.ToDouble(rdoMa["CountAllMoney"]) - Convert.ToDouble(rdoMa["PayMoney"])).ToString();
        }
        rdoMa.Close();
        DBClass.CloseConnection();
        LogStr = LogStr + "," + MondyStr;
        return "window.returnValue=\"" + JsEncode(LogStr) + "\";window.close();";
    }
    #endregion
    #region BindDATA
    /// <summary>
    /// Binds one page for the filter in ViewState, so StartPage or a search must have stored it
    /// first, or ToString on the missing entry throws. The page size is fixed at 10, and
    /// GetCustList fills RecordCount through ref.
    /// </summary>
    private void CutBind(int iCurPage)
    {
        int RecordCount = 0;
        int PageCount = 1;
        WhereStr = ViewState["WhereStr"].ToString();
        cutSet = new TCustomer();
        AspNetPager1.PageSize = 10;
        DataSet sqlset = cutSet.GetCustList(WhereStr, iCurPage, AspNetPager1.PageSize, ref RecordCount, ref PageCount);
        DataGrid1.DataSource = sqlset;
        DataGrid1.DataBind();
        AspNetPager1.RecordCount = RecordCount;
        // For example, page 2 of 35 records reads 当前第2/4页 共35条记录 每页10条.
        this.AspNetPager1.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", this.AspNetPager1.CurrentPageIndex, this.AspNetPager1.PageCount, this.AspNetPager1.RecordCount, this.AspNetPager1.PageSize);
    }
    /// <summary>
    /// Keeps the new page in ViewState for modal refreshes, and sets CurrentPageIndex before
    /// CutBind so the info text shows the new page.
    /// </summary>
    private void AspNetPager1_PageChanged(object src, PageChangedEventArgs e)
    {
        ViewState["page"] = e.NewPageIndex;
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        CutBind(e.NewPageIndex);
    }
    #endregion

    #region IBUT
    //删除
    private void IButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // The check is repeated on the server because the client alert only replaces the button's
        // click script.
        if (!TGlobal.HaveRight(this.Page, Convert.ToInt32(this.lbPower.Text), "D", ""))
        {
            return;
        }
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
            // Soft delete: DelFlag=0 removes the rows from every filter that StartPage builds. A
            // return of 0 counts as success, and the startup script then posts back with "ok" in
            // PG so that Page_Load rebinds the saved page.
            if (cutSet.Update("DelFlag=0", "CustomerID in (" + SelIDs + ")") == 0)
            {
                Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "LoginSuccess", TGlobal.JavascriptAlertInfo(true, "删除成功！"));
                Page.ClientScript.RegisterStartupScript(this.GetType(), "eee", "<script language=javascript>document.all." + PG.ClientID + ".value='ok';document.forms[0].submit();</script>");
            }
            else
            {
                Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "LoginError", TGlobal.JavascriptAlertInfo(false, "删除失败！可能该客户还存在其他信息未被删除！"));
            }
        }
    }
    #endregion

    /// <summary>
    /// True only when every comma-separated piece parses as an int after trimming. "12, 34" passes,
    /// while "12,,34" fails on the empty piece, and so does "12,a".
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

    private static string JsEncode(string s)
    {
        StringBuilder sb = new StringBuilder();
        foreach (char ch in s)
        {
            if (ch == '\\' || ch == '\'' || ch == '"' || ch == '<' || ch == '>' || ch == '&' || ch < ' ')
                sb.AppendFormat("\\u{0:x4}", (int)ch);
            else
                sb.Append(ch);
        }
        return sb.ToString();
    }

    public int CustType
    {
        get {return _CustType; }
        set { _CustType = value; }
    }

    public int ISRadio
    {
        get { return _ISRadio; }
        set { _ISRadio = value; }
    }

    /// <summary>
    /// Write-only. The same text goes to all four labels.
    /// </summary>
    public string LabMangeStr
    {
        set
        {
            this.LabMange1.Text = value;
            this.LabMange2.Text = value;
            this.LabMange3.Text = value;
            this.LabMange4.Text = value;
        }
    }

    public int SearchType
    {
        get { return _SearchType; }
        set { _SearchType = value; }
    }

    public int PriceDE
    {
        get { return _PriceDE; }
        set { _PriceDE = value; }
    }
    
}
