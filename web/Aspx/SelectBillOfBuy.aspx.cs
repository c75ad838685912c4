/*
 * Lists purchase bills whose Status is 1 in a paged master grid (KDataGrid1) and shows the detail
 * rows of the chosen bill in KDataGrid2. Clicking a master row stores its id in the hidden txID
 * field and resubmits the form, and Page_Load then rebinds the detail grid from txID on every
 * postback. Each detail row gets a radio button whose click sets window.returnValue to a
 * pipe-joined string of that detail's fields and closes the window. Searching and paging both
 * rebuild the master query through btnSearch_Click.
 */
using System;
using System.Data; 
using System.Drawing;
using System.Web;
using System.Web.SessionState; 
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using IXRIRA.WebComponents;
using ZDClass;

/// <summary>
/// 选择采购单明细
/// </summary>
public class Aspx_SelectBillOfBuy : PageBase, IRequiresSessionState
{
    protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txID;
    protected System.Web.UI.WebControls.ImageButton btnOk;
    protected System.Web.UI.WebControls.TextBox txNO;
    protected System.Web.UI.WebControls.TextBox txBusinessName;
    protected System.Web.UI.WebControls.ImageButton btnSearch;
    protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected IXRIRA.WebComponents.kProcPage KProcPage1;
    protected IXRIRA.WebComponents.kDataGrid KDataGrid2;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;

    /// <summary>
    /// One Database instance per page request, shared by every query on this page.
    /// </summary>
    Database db = new Database();
    System.Data.DataSet ds = new DataSet();
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            // The first request starts the pager at page 1 and binds the detail grid to bill id
            // "0".
            KProcPage1.CurrentPageIndex = 1;
            PageBind();
            DataGridBind("0");
            
        }
        // Page_Load runs before control events, so this rebinding happens before handlers such as
        // btnOk_Click, which binds the same id again.
        if(txID.Value!="")
        {
            DataGridBind(this.txID.Value);
        }
    }

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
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
        this.btnOk.Click += new System.Web.UI.ImageClickEventHandler(this.btnOk_Click);
        this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
        this.KDataGrid1.ItemDataBound += new DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
		this.KDataGrid2.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid2_ItemDataBound);
	}
	#endregion
	private void btnOk_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		// The radio buttons are plain HTML inputs named radID, so a selection is read from the raw
		// form post, and the key is absent when none is checked.
		if(Request.Form["radID"]==null)
		{
			Tools.ShowMessage(this.KPopupWin1,"提示","请选择某个明细！",300,200);
			return;
		}
		DataGridBind(this.txID.Value);
	}
    #region "kDataGrid1绑定"
    ///<summary>
    /// kDataGrid Item数据绑定事件
    private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Cell 0 is only checked for "&nbsp;" to skip empty rows, cell 1 holds the bill id and
        // cell 4 the status.
        string RFID =e.Item.Cells[1].Text;
        string strButt = e.Item.Cells[0].Text;

        string status = e.Item.Cells[4].Text;
        if ((e.Item.ItemIndex != -1) && (strButt != "&nbsp;"))
        {
            System.Web.UI.WebControls.Label labCheck=(System.Web.UI.WebControls.Label)e.Item.FindControl("labCheck");
            // Only status "2" changes the label, which then shows red text.
            if(status=="2")
            {
                labCheck.Text="已审核";
                labCheck.ForeColor=System.Drawing.Color.Red;
            }
            // The row click copies RFID into txID, calls the client function OnGridFoucsClick and
            // submits the form, which drives the rebinding in Page_Load.
            e.Item.Attributes.Add("onClick", "document.all.txID.value = '" + RFID + "';OnGridFoucsClick( this );document.forms[0].submit();");
        }
    }
	#endregion
	#region "kDataGrid2绑定"
	///<summary>
	/// kDataGrid Item数据绑定事件
	private void KDataGrid2_ItemDataBound(object sender, DataGridItemEventArgs e) 
	{
		string HiddenNO = e.Item.Cells[1].Text;				 
						
		// Header and footer items have ItemIndex -1, and an empty cell renders as "&nbsp;".
		if ( (e.Item.ItemIndex != -1) && (HiddenNO != "&nbsp;") )
		{		
			System.Web.UI.WebControls.Label bitian =(System.Web.UI.WebControls.Label)e.Item.FindControl("lbchoice");
			// GetDetail runs one query per detail row. Its script is attribute-encoded so that
			// quotes in the data cannot end the onclick attribute.
			bitian.Text = "<input type='radio' name='radID' value='" + HiddenNO+ "' onclick=\"" + HttpUtility.HtmlAttributeEncode(GetDetail(HiddenNO)) + "\">";
		}
	}
	private string GetDetail(string detailID)
	{
		// ToInt32 throws for a non-numeric cell, and Rows[0] throws when no detail row matches.
		int iDetailID=System.Convert.ToInt32(detailID);
		string detailStr="";
		DataTable detailTable=new DataTable();
		detailTable=db.SelectDataBase("select * from tDetailOfBuy where DetailID='"+iDetailID+"'").Tables[0];
		// There are eleven fields: txID, DetailID, BillOfBuyID, GoodsID, GoodsCode, GoodsName,
		// Model, Spec, UnitName, Nums and Status.
		detailStr=this.txID.Value + "|" + detailTable.Rows[0]["DetailID"] + "|" + detailTable.Rows[0]["BillOfBuyID"] + "|"+ detailTable.Rows[0]["GoodsID"] + "|";
		detailStr+=detailTable.Rows[0]["GoodsCode"]+"|"+detailTable.Rows[0]["GoodsName"]+"|"+detailTable.Rows[0]["Model"]+"|";
		detailStr+= detailTable.Rows[0]["Spec"] + "|" + detailTable.Rows[0]["UnitName"] + "|" + detailTable.Rows[0]["Nums"] + "|"+detailTable.Rows[0]["Status"]+"";
		// Backslashes are escaped first so the backslashes added later are not doubled. For
		// example, a"b becomes a\"b inside the script string.
		return "window.returnValue=\""+detailStr.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n")+"\";window.close();";
	}
	#endregion

	#region 分页事件
	//显示分页事件
	private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
	{
		KProcPage1.CurrentPageIndex = e.NewPageIndex;
		// Null arguments make btnSearch_Click keep the new page index instead of resetting it to
		// 1, and the current filters still apply.
		btnSearch_Click(null, null);
	}

	private void PageBind() 
	{
		int iPages = 1;
        // Requests page CurrentPageIndex with 10 rows per page, keyed on BillOfBuyID, and iPages
        // receives the page count.
        KProcPage1.ConnDs = db.ProcPages("select * from tBillOfBuy where Status=1", "BillOfBuyID", "", KProcPage1.CurrentPageIndex, 10, ref iPages);
        KProcPage1.Pages = iPages;
        KProcPage1.ControlToPaginate = "KDataGrid1";
        KProcPage1.BindPager();   //分页绑定
	}
	#endregion

    #region 通用查询
    private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (e != null) KProcPage1.CurrentPageIndex = 1;
        string strWhere = "";
        if (this.txNO.Text != "")
        {
            // Quotes are doubled, so "A'1" becomes and BillNO = 'A''1'. The missing leading space
            // relies on the trailing space after Status=1.
            strWhere = strWhere + "and BillNO = '" + this.txNO.Text.Replace("'", "''") + "'";
        }
        if (this.txBusinessName.Text != "")
        {
            strWhere = strWhere + " and CustomerName LIKE " + " " + " '%" + this.txBusinessName.Text.Replace("'", "''") + "%'";
        }
		string strSql = "select * from tBillOfBuy where Status=1 " + strWhere ;
        int iPages = 1;
        KProcPage1.ConnDs = db.ProcPages(strSql, "BillOfBuyID", "", KProcPage1.CurrentPageIndex, 10, ref iPages);
        KProcPage1.Pages = iPages;
		KProcPage1.ControlToPaginate = "KDataGrid1";
        KProcPage1.BindPager();
    }
    #endregion
    #region 绑定从表
    /// <summary>
    /// 绑定从表
    /// </summary>
    /// <param name="id">主表ID</param>
    private void DataGridBind(string id)
    {	
		// The id comes from the client-side hidden field, so quotes are doubled here.
		string sql = "SELECT * FROM tDetailOfBuy WHERE BillOfBuyID='" + id.Replace("'", "''") + "'";
        KDataGrid2.ConnDs = db.SelectDataBase(sql);
        KDataGrid2.BindGrid();    // kDataGrid2进行数据绑定
    }
    #endregion
}
