/*
 * A user control that lists the tBaseData rows of one DataType in DataGrid1 and adds, edits and
 * deletes them through the popup page BaseDataEdit.aspx. The host sets DataType before the first
 * load. Page_Load then copies it into lbType so later postbacks can read it back, lets InitType
 * fill the captions and lbPower, binds the grid and blocks buttons the user has no right for.
 * Client scripts set the PG text box to "ok" and resubmit the form after an edit or delete, and
 * Page_Load treats that value as a request to rebind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using Com.Beldador.Storage;

public class Config_BaseData : UserControlBase
{
    protected System.Web.UI.WebControls.Label Label1;
    /// <summary>
    /// The edit links set this box to "ok" before resubmitting the form, and Page_Load rebinds the
    /// grid and clears it when it sees that value.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox PG;
    /// <summary>
    /// Holds the DataType as text so that it survives postbacks; _BindData and btnAdd_Click parse
    /// it back into _DataType.
    /// </summary>
    protected System.Web.UI.WebControls.Label lbType;
    /// <summary>
    /// InitType writes a number here, and ISPower, myfun, DataGrid1_ItemDataBound and btnDel_Click
    /// parse it and pass it to TGlobal.HaveRight.
    /// </summary>
    protected System.Web.UI.WebControls.Label lbPower;
    protected IXRIRA.WebComponents.xMouseImage btnAdd;
    protected IXRIRA.WebComponents.xMouseImage btnDel;
    protected IXRIRA.WebComponents.xMouseImage btnClose;
    protected System.Web.UI.WebControls.Label Label2;
    protected IXRIRA.WebComponents.kDataGrid DataGrid1;

    /// <summary>
    /// Used by _BindData to run the grid query.
    /// </summary>
    ZDClass.Database db = new ZDClass.Database();
	/// <summary>
	/// The host sets this through DataType before the first load. A new control instance starts at
	/// 0 on each request, so postback handlers reload it from lbType.
	/// </summary>
	protected	int _DataType ;
	/// <summary>
	/// Set by InitType to the same caption it shows in both labels.
	/// </summary>
	public string sType ="";
	protected	int _IndexCell ;
	protected	int _IndexCellEn ;
	protected	int _IndexCellType ;
	
	/// <summary>
	/// A fresh TBaseData is created into this field by DelData and InitGrid before each use.
	/// </summary>
	Com.Beldador.Storage.TBaseData baseData ;



///	<summary>
///	Initializes the web form.
///	</summary>
override protected void OnInit(EventArgs e)
{
	
	//
	// CODEGEN: This call is required by the ASP+ Web Form Designer.
	//
	InitializeComponent();
	base.OnInit(e);
}
/// <summary>
/// Wires the add and delete image buttons and grid paging to their handlers.
/// </summary>
private void InitializeComponent()
{    

this.btnAdd.Click += new ImageClickEventHandler(this.btnAdd_Click);
this.btnDel.Click += new ImageClickEventHandler(this.btnDel_Click);
this.DataGrid1.PageIndexChanged += new DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
}
	public int DataType	{
		get
		{
			return _DataType ;
		}
		set
		{
			_DataType = value;
		}
	} 
	public int IndexCell	{
		get
		{
			return _IndexCell ;
		}
		set
		{
			_IndexCell = value;
		}
	} 
    public int IndexCellEn
    {
		get
		{
			return _IndexCellEn ;
		}
		set
		{
			_IndexCellEn = value;
		}
	} 
    public int IndexCellType
    {
		get
		{
			return _IndexCellType ;
		}
		set
		{
			_IndexCellType = value;
		}
	} 
    /// <summary>
    /// Maps iDataType from 0 to 25 to one caption, shown in Label1, Label2 and sType, and one
    /// number, stored in lbPower. The numbers are not contiguous: for example, 9 gives "11018" and
    /// 10 gives "11022". A value outside 0–25 matches no case and leaves all three unchanged.
    /// </summary>
    public void InitType(int iDataType)
    {
        
		switch (iDataType) { 
        case 0:
                 sType = "客户类别";
                 Label1.Text="客户类别";
                 Label2.Text="客户类别";
                 lbPower.Text ="11009";
                 break;
        case 1:
                 sType = "运输方式";
                 Label1.Text="运输方式";
                 Label2.Text="运输方式";
                 lbPower.Text ="11010";
                 break;
        case 2:
                 sType = "颜色";
                 Label1.Text="颜色";
                 Label2.Text="颜色";
                 lbPower.Text ="11011";
                 break;
        case 3:
                 sType = "产品类别";
                 Label1.Text="产品类别";
                 Label2.Text="产品类别";
                  lbPower.Text ="11012";
                 break;
        case 4:
                 sType = "产品型号";
                 Label1.Text="产品型号";
                 Label2.Text="产品型号";
                  lbPower.Text ="11013";
                 break;
        case 5:
                 sType = "产品规格";
                 Label1.Text="产品规格";
                 Label2.Text="产品规格";
                  lbPower.Text ="11014";
                 break;
        case 6:
                 sType = "收款方式";
                 Label1.Text="收款方式";
                 Label2.Text="收款方式";
                  lbPower.Text ="11015";
                 break;
        case 7:
                 sType = "客户维护费用类别";
                 Label1.Text="客户维护费用类别";
                 Label2.Text="客户维护费用类别";
                  lbPower.Text ="11016";
                 break;
        case 8:
                 sType = "物料类别";
                 Label1.Text="物料类别";
                 Label2.Text="物料类别";
                  lbPower.Text ="11017";
                 break;
        case 9:
                 sType = "公司类别";
                 Label1.Text="公司类别";
                 Label2.Text="公司类别";
                  lbPower.Text ="11018";
                 break;
        case 10:
                 sType = "半成品型号";
                 Label1.Text="半成品型号";
                 Label2.Text="半成品型号";
                  lbPower.Text ="11022";
                 break;
        case 11:
                 sType = "原材料型号";
                 Label1.Text="原材料型号";
                 Label2.Text="原材料型号";
                  lbPower.Text ="11023";
                 break;
        case 12:
                 sType = "半成品规格";
                 Label1.Text="半成品规格";
                 Label2.Text="半成品规格";
                 lbPower.Text ="11024";
                 break;
        case 13:
                 sType = "原材料规格";
                 Label1.Text="原材料规格";
                 Label2.Text="原材料规格";
                 lbPower.Text ="11025";
                 break;
        case 14:
                 sType = "产品状态";
                 Label1.Text="产品状态";
                 Label2.Text="产品状态";
                 lbPower.Text ="11026";
                 break;
        case 15:
                 sType = "权限组";
                 Label1.Text="权限组";
                 Label2.Text="权限组";
                 lbPower.Text ="11027";
                 break;
        case 16:
                 sType = "供应商类别";
                 Label1.Text="供应商类别";
                 Label2.Text="供应商类别";
                 lbPower.Text ="11031";
                 break;
        case 17:
                 sType = "员工类别";
                 Label1.Text="员工类别";
                 Label2.Text="员工类别";
                 lbPower.Text ="11032";
                 break;
        case 18:
                 sType = "员工职务";
                 Label1.Text="员工职务";
                 Label2.Text="员工职务";
                 lbPower.Text ="11033";
                 break;     
		case 19:
				 sType = "配件型号";
                 Label1.Text="配件型号";
                 Label2.Text="配件型号";
				 lbPower.Text ="11035";
				 break;
		case 20:
				 sType = "配件规格";
                 Label1.Text="配件规格";
                 Label2.Text="配件规格";
				 lbPower.Text ="11036";
				 break;  
		case 21:
				 sType = "易耗品型号";
                 Label1.Text="易耗品型号";
                 Label2.Text="易耗品型号";
				 lbPower.Text ="11038";
				 break;
		case 22:
				 sType = "易耗品规格";
                 Label1.Text="易耗品规格";
                 Label2.Text="易耗品规格";
				 lbPower.Text ="11039";
				 break;
		case 23:
				 sType = "入库类别";
                 Label1.Text="入库类别";
                 Label2.Text="入库类别";
				 lbPower.Text ="11042";
				 break;
		case 24:
				 sType = "出库类别";
                 Label1.Text="出库类别";
                 Label2.Text="出库类别";
				 lbPower.Text ="11043";
				 break;
		case 25:
				 sType = "设备类别";
                 Label1.Text="设备类别";
                 Label2.Text="设备类别";
				 lbPower.Text ="11044";
				 break;

		}
    }
   

    /// <summary>
    /// The first-request block runs only when the page is not a postback. The PG check after it
    /// runs on every request.
    /// </summary>
    public void Page_Load(object sender, System.EventArgs e)
    {
        if (Page.IsPostBack==false)
        {
            // The close button only closes the browser window on the client and sends nothing to
            // the server.
            btnClose.Attributes.Add("onclick", "window.close();");
            // If the user cancels the confirm dialog, the returned false stops the image button
            // from posting back.
            btnDel.Attributes.Add("onclick", "return confirm('是否确定删除？')");
            // This must come before _BindData, because _BindData takes the type from lbType rather
            // than from _DataType.
            lbType.Text=_DataType.ToString();
            InitType(_DataType);
            _BindData(1);
            // Must run after InitType, because it parses the lbPower text that InitType sets.
            ISPower();
        }
        if(PG.Text=="ok")
        {
            // PG is cleared so that a later unrelated postback does not rebind again.
            PG.Text="";
            if(this.ViewState["Page"]!=null)
                _BindData(Convert.ToInt32(this.ViewState["Page"]));
            else    _BindData(1);
        }
    }

    /// <summary>
    /// Reloads _DataType from lbType and selects every tBaseData row with that type. The DataSet
    /// goes to the grid through ConnDs and BindGrid. For example, if lbType holds "3", the query is
    /// "select * from tBaseData where DataType=3".
    /// </summary>
    private void _BindData(int iCurPage)
    {
        _DataType = Convert.ToInt32(lbType.Text);
        TBaseData obj = new TBaseData() ;
        string sql="select * from tBaseData where DataType="+_DataType.ToString();

        DataSet ds1 = db.SelectDataBase(sql);
        DataGrid1.ConnDs = ds1;
        DataGrid1.BindGrid();
        ds1.Dispose();
    }
    
    /// <summary>
    /// Gives the grid a link only when HaveRight with "M" passes, and otherwise returns an empty
    /// string. The script opens the edit page in update mode. The random rand value makes each URL
    /// differ. The script then sets PG to "ok" and submits so that Page_Load rebinds. It addresses
    /// PG by the client id BaseData1_PG, which matches only when this control sits on the page with
    /// the ID BaseData1.
    /// </summary>
    protected string myfun(object dataId)
    {
        if(TGlobal.HaveRight(Page ,Convert.ToInt32(lbPower.Text),"M",""))
        {
            return "javascript:fnOpenModWin('../Config/BaseDataEdit.aspx?UpDataType=updata&Id="+dataId.ToString()+"&DataType="+_DataType+"&rand="+new Random().Next().ToString()+"','updata','400','250');document.all.BaseData1_PG.value='ok';document.forms[0].submit();";
        }
        return "";
    }

     protected string myfun1(object dataValue)
    {
         return dataValue.ToString();
    }


    /// <summary>
    /// Registers two startup scripts under separate keys, "gg" and "tt", so both are emitted. The
    /// first opens the edit page in add mode for iDataType, and the second reloads the current
    /// location.
    /// </summary>
    public void AddData(int iDataType)
    {

        string sq = "?UpDataType=add&DataType=" + iDataType + "";

        Page.ClientScript.RegisterStartupScript(GetType(), "gg", "<script language=javascript>fnOpenModWin('../Config/BaseDataEdit.aspx" + sq + "','sss','400','250');</script>");
        Page.ClientScript.RegisterStartupScript(GetType(), "tt", "<script language=javascript>window.location.href=window.location.href;</script>");
    }

    /// <summary>
    /// Reads the posted chkID values and removes trailing commas, so "4,7," becomes "4,7". It
    /// passes the list to TBaseData.Delete. A result of 0 counts as success and leads to a rebind,
    /// while any other result shows an alert. Nothing happens when no checkbox value was posted or
    /// the list is empty.
    /// </summary>
    public void DelData(int IndexCell)
    {
        string sWhere = "";
        if (Request.Form["chkID"] != null)
        {
            sWhere = Request.Form["chkID"].ToString().TrimEnd(',');
            if (sWhere.Length != 0)
            {
                baseData = new TBaseData();
                if (baseData.Delete(sWhere) == 0)
                {
                    // Set on the server so that the form resubmitted by the script below posts
                    // back with PG equal to "ok", which makes Page_Load rebind the grid.
                    PG.Text = "ok";
                    Page.ClientScript.RegisterStartupScript(GetType(), "aa", "<script language=javascript>document.forms[0].submit();</script>");
                }
                else
                    Page.ClientScript.RegisterStartupScript(GetType(), "aa", "<script language=javascript>alert('[错误提示]该数据可能正在被使用！');</script>");
            }
        }
    }

    /// <summary>
    /// Builds the update query string: for example, upid 12 and iDataType 3 give
    /// "?UpDataType=updata&amp;Id=12&amp;DataType=3". It writes a reload script for the current
    /// location straight into the response.
    /// </summary>
    public void UpDataset(int IndexCell, int iDataType, int upid)
    {
        string sq = "?UpDataType=updata&Id=" + upid + "&DataType=" + iDataType + "";

        string script = "<script language=javascript>window.showModalDialog('../Config/BaseDataEdit.aspx" + sq + "','sfsfsf','dialogWidth=400px;dialogHeight=250px;center=yes;help:no;status:no');</script>";
        Response.Write("<script language=javascript>window.location.href=window.location.href;</script>");
    }

    /// <summary>
    /// Binds DataGrid1 through the standard DataSource and DataBind to the DataSet from
    /// TBaseData.GetDataType, rather than through ConnDs and BindGrid as _BindData does.
    /// </summary>
    public void InitGrid(int iDataType, int IndexCellType, int IndexCellen, int IndexCell)
    {
        baseData = new TBaseData();
        DataSet ds = baseData.GetDataType(iDataType);
        DataGrid1.DataSource = ds;
        DataGrid1.DataBind();
    }


    /// <summary>
    /// The command name carries the row id, so a name that is not numeric makes int.Parse throw a
    /// FormatException.
    /// </summary>
    public void link_Click(object sender, CommandEventArgs e)
    {
        UpDataset(_IndexCell, _DataType, int.Parse(e.CommandName));
    }

    /// <summary>
    /// Only the exact string "0" yields the first caption. Every other value yields the second.
    /// </summary>
    protected string myfunEnabled(object enabled)
    {
        if (enabled.ToString() == "0")
        {
            return "禁用";
        }
        else
        {
            return "使用";
        }
    }

    /// <summary>
    /// Handles data rows only, so headers, footers and pagers are skipped. The row key comes from
    /// DataKeys at the item's index, and the click script matches the one myfun builds, including
    /// the BaseData1_PG id.
    /// </summary>
    private void DataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            if (TGlobal.HaveRight(Page, Convert.ToInt32(lbPower.Text), "M", ""))
            {
                TGlobal.DataGridBindMouseEvent(e, "javascript:fnOpenModWin('../Config/BaseDataEdit.aspx?UpDataType=updata&Id=" + DataGrid1.DataKeys[e.Item.ItemIndex].ToString() + "&DataType=" + _DataType + "&rand=" + new Random().Next().ToString() + "','updata','400','250');document.all.BaseData1_PG.value='ok';document.forms[0].submit();");
            
            }
        }
    }
    /// <summary>
    /// Changes the page and calls BindGrid again without running the query again.
    /// </summary>
    private void DataGrid1_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
    {
        DataGrid1.CurrentPageIndex = e.NewPageIndex;
        DataGrid1.BindGrid();
    }
    /// <summary>
    /// _DataType is reloaded from lbType because the field is back at 0 on a postback.
    /// </summary>
    public void btnAdd_Click(object sender, ImageClickEventArgs e)
    {
        _DataType = Convert.ToInt32(lbType.Text);
        AddData(_DataType);
    }
    /// <summary>
    /// Checks the "D" right on the server as well, because the client-side block from ISPower only
    /// applies when the page was rendered.
    /// </summary>
    public void btnDel_Click(object sender, ImageClickEventArgs e)
    {
        if (TGlobal.HaveRight(Page, Convert.ToInt32(lbPower.Text), "D", ""))
            DelData(_IndexCell);
    }
    /// <summary>
    /// Writes a script into the response that reloads the current location.
    /// </summary>
    private void Button1_Click(object sender, EventArgs e)
    {
        Response.Write("<script language=javascript>window.location.href=window.location.href;window.location.reload;</script>");
    }

    /// <summary>
    /// For each of the "A" and "D" rights the user lacks, it replaces the button's onclick with an
    /// alert that returns false, so the click never posts back. On btnDel this replaces the confirm
    /// handler set earlier in Page_Load.
    /// </summary>
    private void ISPower()
    {
        int TypeCode=Convert.ToInt32(lbPower.Text);
            if(!TGlobal.HaveRight(Page,TypeCode,"A",""))
            {
                btnAdd.Attributes.Add("onclick", "alert('对不起!您没有权限...');return false;");
            }
            if(!TGlobal.HaveRight(Page,TypeCode,"D",""))
            {
                btnDel.Attributes.Add("onclick", "alert('对不起!您没有权限...');return false;");
            }
 
    }

}
