/*
 * Picks goods rows from a paged grid, either one or several, and can narrow the list by a category
 * tree built from tBaseDataTree. The query values IsSingle, GoodsType and GoodsTypeID are stored
 * in hidden fields on the first request. PageBind turns them into a tGoods filter and also loads
 * the tree rows into ds. BtnSerch_Click runs a separate search and saves its WHERE text in
 * ViewState, which tells the pager which query to repeat. Choices go back to the opening window
 * through window.returnValue.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using BusinessClass;

public partial class Aspx_SelectProduct : PageBase
{
	private ZDClass.Database db = new ZDClass.Database();
    /// <summary>
    /// Filled only by PageBind and read by the tree methods, so PageBind must run before
    /// AddTreeRoot.
    /// </summary>
    System.Data.DataSet ds = new System.Data.DataSet();
    /// <summary>
    /// Collects the goods filter during one PageBind call and is reset to empty at its end, so a
    /// later call in the same request does not add conditions twice.
    /// </summary>
    private string goodsStr;
	
	/// <summary>
	/// Same depth-first build as a class tree, but keyed on DataID and ParentDataID, with DataValue
	/// as the label.
	/// </summary>
	private void AddTree(int ParentID,Microsoft.Web.UI.WebControls.TreeNode child,Microsoft.Web.UI.WebControls.TreeView Tr)
	{	
		System.Data.DataView dvtt=new System.Data.DataView(ds.Tables[0]);
		dvtt.RowFilter="ParentDataID = " + ParentID; 

		foreach(System.Data.DataRowView dr in dvtt)
		{	
			Microsoft.Web.UI.WebControls.TreeNode node =new Microsoft.Web.UI.WebControls.TreeNode();
			node.Text = dr["DataValue"].ToString();
			node.NodeData = dr["DataID"].ToString();
	
			if (child == null)
			{		
				Tr.Nodes.Add(node) ;			
				AddTree(Convert.ToInt32(dr["DataID"]),node,Tr);			
			}  
			else 
			{
				child.Nodes.Add(node);
				AddTree(Convert.ToInt32(dr["DataID"]),node,Tr);
			}

            node.Expanded = true;
		}
	}

    /// <summary>
    /// 增加树节点
    /// </summary>
    /// <param name="child">父节点</param>
    /// <param name="Tr">TreeView名称</param>
	private void AddTreeRoot(Microsoft.Web.UI.WebControls.TreeNode child,Microsoft.Web.UI.WebControls.TreeView Tr)
	{	
		System.Data.DataView dvtt=new System.Data.DataView(ds.Tables[0]);

		foreach(System.Data.DataRowView dr in dvtt)
		{	
			Microsoft.Web.UI.WebControls.TreeNode node =new Microsoft.Web.UI.WebControls.TreeNode();
			node.Text = dr["DataValue"].ToString();
			node.NodeData = dr["DataID"].ToString();
	
			if (child == null)
			{
                // A DBNull ParentDataID converts to an empty string, so rows with no parent become
                // top-level nodes.
                if (dr["ParentDataID"].ToString() == "")
                {
                    Tr.Nodes.Add(node);
                    AddTree(Convert.ToInt32(dr["DataID"]), node, Tr);
                }
			}  
			else 
			{
				child.Nodes.Add(node);
				AddTree(Convert.ToInt32(dr["DataID"]),node,Tr);
			}
            node.Expanded = true;
		}
	}

	private void btnOk_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		string strAdd;
		System.Data.DataView dv=new System.Data.DataView();

		//txTemp,值等于1时,为多选货品;等于0时,为单选货品
		if(txTemp.Value=="0")
		{
			// With no radio posted, a message is shown and the grid is bound again so the page
			// still lists goods.
			if(Request.Form["radID"] == null)
			{
				ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "请选择某个货品！", 300, 200);
				PageBind();
				return;
			}
            
			strAdd = Request.Form["radID"].ToString();
	
			dv.Table = db.SelectDataBase("select * from tGoods where GoodsID='" + strAdd.Replace("'", "''") + "'").Tables[0];

			// Builds GoodsID|GoodsCode|GoodsName|Model|Spec|UnitName|Price|CurStoreNums from the
			// first matching row.
			strAdd = dv[0]["GoodsID"]+"|"+dv[0]["GoodsCode"]+"|"+dv[0]["GoodsName"]+"|"+dv[0]["Model"]+"|"+dv[0]["Spec"]+
				"|"+dv[0]["UnitName"]+"|"+dv[0]["Price"]+"|"+dv[0]["CurStoreNums"];
			Response.Write("<script language='javascript'>var proList='"+ strAdd.Replace("\\", "\\\\").Replace("'", "\\'").Replace("<", "\\x3c").Replace("\r", "\\r").Replace("\n", "\\n")+"';window.returnValue=proList;window.close();</script>");
		}
		else
		{
			if(Request.Form["chkID"] == null)
			{
				ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "请选择某些货品！", 300, 200);
				PageBind();
				return;
			}

			// Several ticked checkboxes with the same name post as one comma-joined string, so
			// ticking 3 and 8 returns "3,8".
			strAdd = Request.Form["chkID"].ToString().Replace("\\", "\\\\").Replace("'", "\\'").Replace("<", "\\x3c").Replace(">", "\\x3e").Replace("\r", "\\r").Replace("\n", "\\n");
			Response.Write("<script language='javascript'>var proList='"+ strAdd+"';window.returnValue=proList;window.close();</script>");
		}
	}

	private void BtnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		// A null e means the pager made the call, so the current page is kept; a button click
		// resets to page 1.
		if (e != null) KProcPage1.CurrentPageIndex = 1;
		string strWhere = "";

		if(txProductNo.Text!="")
		{
			strWhere += @" and GoodsCode = '" + txProductNo.Text.Replace("'", "''") + "'"; 
		}
		if(txProductName.Text!="")
		{
			strWhere += @" and GoodsName LIKE  '" + txProductName.Text.Replace("'", "''") + "%'"; 
		}

		// The five named types map to GoodsType 0 to 4, the same codes that
		// KDataGrid1_ItemDataBound turns back into labels; the "all" entry adds no condition.
		if(ddlGoodsType.SelectedValue!="全部")
		{
			if (ddlGoodsType.SelectedValue=="原材料")
			{
				strWhere += @" and GoodsType = 0"; 
			}
			else if (ddlGoodsType.SelectedValue=="半成品")
			{
				strWhere += @" and GoodsType = 1"; 
			}
			else if (ddlGoodsType.SelectedValue=="产品")
			{
				strWhere += @" and GoodsType = 2"; 
			}
			else if (ddlGoodsType.SelectedValue=="配件")
			{
				strWhere += @" and GoodsType = 3"; 
			}
			else if (ddlGoodsType.SelectedValue=="易耗品")
			{
				strWhere += @" and GoodsType = 4"; 
			}
		}

		// A non-null value here tells KProcPage1_PageIndexChanged to page through the search
		// results instead of PageBind's list.
		ViewState["strWhere"] = strWhere;
		int pagecount = 1;
		KProcPage1.ConnDs = db.ProcPages(" select GoodsID,GoodsCode,GoodsName,Model,Spec,UnitName,Price,GoodsType,CurStoreNums from tGoods where GoodsID<>0 "+strWhere,"GoodsID","",KProcPage1.CurrentPageIndex,KProcPage1.ShowNum,ref pagecount);
		KProcPage1.Pages = pagecount;
		KProcPage1.BindPager();
	}

	private string GetGoodsID(string GoodsID)
	{
		string strResult="";
		System.Data.DataView dv=new System.Data.DataView();
		dv.Table = db.SelectDataBase("select * from tGoods where GoodsID='" + GoodsID + "'").Tables[0];

		strResult = dv[0]["GoodsID"] + "|" + dv[0]["GoodsCode"] + "|" + dv[0]["GoodsName"] + "|" + dv[0]["Model"] + "|" + dv[0]["Spec"] +
               "|" + dv[0]["UnitName"] + "|" + dv[0]["Price"] + "|" + dv[0]["CurStoreNums"];
		// The text sits in a double-quoted string inside a single-quoted onclick attribute, so
		// quotes and & become hex escapes.
		return "window.returnValue=\"" + strResult.Replace("\\", "\\\\").Replace("'", "\\x27").Replace("\"", "\\x22").Replace("&", "\\x26").Replace("<", "\\x3c").Replace("\r", "\\r").Replace("\n", "\\n") + "\";window.close();";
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
		this.BtnSerch.Click += new System.Web.UI.ImageClickEventHandler(this.BtnSerch_Click);
        this.TreeView1.SelectedIndexChange += new Microsoft.Web.UI.WebControls.SelectEventHandler(this.TreeView1_SelectedIndexChange);

		this.KDataGrid1.ItemDataBound+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
		this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
	}
	#endregion

	private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
	{
		KProcPage1.CurrentPageIndex = e.NewPageIndex;
		// Paging repeats the search only while a saved WHERE exists; a tree click clears it.
		if (ViewState["strWhere"] != null)
			BtnSerch_Click(sender, null);
		else
			PageBind();
	}

	private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
		// Cells[2] is used to spot empty rows and Cells[1] carries the GoodsID placed into the
		// radio or checkbox.
		string Str_Code=e.Item.Cells[2].Text;

		//得到货品类别
		string GoodsType=e.Item.Cells[8].Text ;
		if (e.Item.ItemIndex!=-1 && Str_Code!="&nbsp;")
		{
			Label lblGoodsType=(Label)(e.Item.FindControl("lblGoodsType"));
			Label lblchoice=(Label)(e.Item.FindControl("lblchoice"));

			switch (GoodsType)
			{
				case ("0"):
					lblGoodsType.Text="原材料";
					lblGoodsType.ForeColor=System.Drawing.Color.Blue;
					break;
				case ("1"):
					lblGoodsType.Text="半成品";
					lblGoodsType.ForeColor=System.Drawing.Color.DarkGreen;
					break;
				case ("2"):
					lblGoodsType.Text="产品";
					lblGoodsType.ForeColor=System.Drawing.Color.Plum;
					break;
				case ("3"):
					lblGoodsType.Text="配件";
					lblGoodsType.ForeColor=System.Drawing.Color.SkyBlue;
					break;
				case ("4"):
					lblGoodsType.Text="易耗品";
					lblGoodsType.ForeColor=System.Drawing.Color.Violet;
					break;
				default:
					break;
		
			}
		
			//判断是单选还是多选
			if(txTemp.Value == "0")
			{
				lblchoice.Text= "<input type='radio' name='radID' value='"+e.Item.Cells[1].Text+"' onclick='"+GetGoodsID(e.Item.Cells[1].Text)+"'>";
			}
			else
			{
				SelectPanel.Visible=true;
				lblchoice.Text= "<input type='checkbox' name='chkID' value='"+e.Item.Cells[1].Text+"'>";
			}
		}
	}

	private void Page_Load(object sender, System.EventArgs e)
	{
		if (!IsPostBack)
		{
			txTemp.Value=Request.QueryString["IsSingle"];
			txGoodsType.Value=Request.QueryString["GoodsType"];
            txGoodsTypeID.Value=Request.QueryString["GoodsTypeID"];

            goodsStr = "";//用于查询条件

            KProcPage1.CurrentPageIndex = 1;
			PageBind();

            // Runs after PageBind because that call is where ds receives the tree rows.
            AddTreeRoot(null, TreeView1);//初始化树节点
		}
	}
	private void PageBind()
	{
        // A category chosen in the tree or passed in the query string narrows goods to that
        // GoodsTypeID.
        if (txGoodsTypeID.Value != "")
        {
            goodsStr += " and GoodsTypeID='" + txGoodsTypeID.Value.Replace("'", "''") + "'";
        }

        // "all" allows types 0 to 4 and loads the whole tree; "01" allows types 0 and 1; an empty
        // value leaves out types 2 and 4; any other value must match GoodsType exactly.
        if (txGoodsType.Value == "all")
        {
            goodsStr += " and GoodsType<5";
            ds = db.SelectDataBase("select * from tBaseDataTree");
        }
        else if (txGoodsType.Value != "" && txGoodsType.Value != "01"  && txGoodsTypeID.Value!="all")
        {
            goodsStr += " and GoodsType='" + txGoodsType.Value.Replace("'", "''") + "'";
            ds = db.SelectDataBase("select * from tBaseDataTree where DataType='" + txGoodsType.Value.Replace("'", "''") + "'");
        }
        else if (txGoodsType.Value == "01")
        {
            goodsStr += " and GoodsType<2";
            ds = db.SelectDataBase("select * from tBaseDataTree where DataType<2" );
        }
        else if (txGoodsType.Value == "")
        {
            goodsStr += " and GoodsType<>2 and GoodsType<>4";
            ds = db.SelectDataBase("select * from tBaseDataTree where DataType<>2 and DataType<>4");
        }
        
        int pagecount = 1;
		KProcPage1.ConnDs = db.ProcPages("select GoodsID,GoodsCode,GoodsName,Model,Spec,UnitName,Price,GoodsType,CurStoreNums from tGoods where GoodsID<>0 "+goodsStr ,"GoodsID","",KProcPage1.CurrentPageIndex,KProcPage1.ShowNum,ref pagecount);
		KProcPage1.Pages = pagecount;
		KProcPage1.ControlToPaginate = "KDataGrid1";
		KProcPage1.BindPager();

        // Cleared here so the next PageBind starts from no conditions.
        goodsStr = "";//用于查询条件
	}

    private void TreeView1_SelectedIndexChange(object sender, Microsoft.Web.UI.WebControls.TreeViewSelectEventArgs e)
    {
        Microsoft.Web.UI.WebControls.TreeNode GroupNode = TreeView1.GetNodeFromIndex(e.NewNode);
        txGoodsTypeID.Value = GroupNode.NodeData;
        // Clearing the saved search makes later paging follow the tree filter through PageBind.
        ViewState["strWhere"] = null;
        PageBind();
    }
}
