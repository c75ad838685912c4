	/*
	 * Shows the base data records of one data type in a paged grid, filtered by a category that
	 * the user picks from a tree. On first load, Page_Load takes the DataType and GoodsType values
	 * set by the host. InitType sets the captions and the right code in lbPower, the tBaseDataTree
	 * rows are loaded into ds, AddTreeRoot and AddTree build the tree from them, and _BindData
	 * fills the grid. The data type survives postbacks in lbType's text and the chosen category in
	 * the hidden txGoodsType, because plain fields reset on every request. Add, edit and delete
	 * finish by setting PG to "ok" and resubmitting the form, so the next Page_Load rebinds the
	 * grid.
	 */
	using System;
	using System.Data;
	using System.Drawing.Imaging;
	using Microsoft.Web.UI.WebControls;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using IXRIRA.WebComponents;
	using ZDClass;
	using Com.Beldador.Storage;

	/// <summary>
	///		ProcBaseData 的摘要说明。
	/// </summary>
	public class Config_ProcBaseData :UserControlBase
	{
		#region 定义变量
		/// <summary>
		/// Used by Page_Load for the tree query and by _BindData for the grid query.
		/// </summary>
		private ZDClass.Database db = new ZDClass.Database();
		public string sType = ""; //初始化类型值
		/// <summary>
		/// Holds the tree rows. It is filled only on the first load, so AddTreeRoot and AddTree
		/// must run after that query.
		/// </summary>
		private DataSet ds = new DataSet();
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox PG;
		protected System.Web.UI.WebControls.Label lbType;
		protected System.Web.UI.WebControls.Label lbPower;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txGoodsType;
		protected IXRIRA.WebComponents.xMouseImage btnAdd;
		protected IXRIRA.WebComponents.xMouseImage btnDel;
		protected IXRIRA.WebComponents.xMouseImage btnClose;
		protected System.Web.UI.WebControls.Label Label3;
		protected Microsoft.Web.UI.WebControls.TreeView TreeView1;
		protected System.Web.UI.WebControls.Label Label2;
		protected IXRIRA.WebComponents.kDataGrid DataGrid1;
		/// <summary>
		/// The host sets these through the properties before load. On postbacks _DataType is
		/// rebuilt from lbType instead.
		/// </summary>
		protected int _DataType=0;
		protected int _GoodsType=0;
		protected int _IndexCell=0;
		protected int _IndexCellEn=0;
		protected int _IndexCellType=0;
		protected System.Web.UI.WebControls.CheckBox chbox;
		#endregion

		#region 属性
		public int DataType
		{
			get { return _DataType; }
			set { _DataType = value; }
		}

		public int GoodsType
		{
			get { return _GoodsType; }
			set { _GoodsType = value; }
		}

		public int IndexCell
		{
			get { return _IndexCell; }
			set { _IndexCell = value; }
		}

		public int IndexCellEn
		{
			get { return _IndexCellEn; }
			set { _IndexCellEn = value; }
		}

		public int IndexCellType
		{
			get { return _IndexCellType; }
			set { _IndexCellType = value; }
		}

		protected System.Web.Profile.DefaultProfile Profile 
		{ 
			get { return (System.Web.Profile.DefaultProfile) Context.Profile; } 
		} 
		protected System.Web.HttpApplication ApplicationInstance
		{
			get { return this.Context.ApplicationInstance; }
		}
		#endregion

		#region  Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.btnAdd_Click);
			this.btnDel.Click += new System.Web.UI.ImageClickEventHandler(this.btnDel_Click);
			this.TreeView1.SelectedIndexChange += new Microsoft.Web.UI.WebControls.SelectEventHandler(this.TreeView1_SelectedIndexChange);
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);

		}
		#endregion

		#region 初始个类型
		/// <summary>
		/// Maps a data type code to a caption, written to sType, Label1 and Label2, and to a right
		/// code in lbPower. ISPower, btnDel_Click, myfun and DataGrid1_ItemDataBound all read that
		/// code. A code with no case leaves all four values as they were.
		/// </summary>
		public void InitType(int iDataType)
		{
			switch(iDataType)
			{
				case 0://" 客户类型 "
					this.sType="客户类别";
					Label1.Text="客户类别";
					Label2.Text="客户类别";
					this.lbPower.Text="11009";
					break;
				case 1://" 运输方式 "
					this.sType="运输方式";
					Label1.Text="运输方式";
					Label2.Text="运输方式";
					this.lbPower.Text="11010";
					break;
				case 2://" 颜色 "
					this.sType="颜色";
					Label1.Text="颜色";
					Label2.Text="颜色";
					this.lbPower.Text="11011";
					break;
				case 3://" 产品类型 "
					this.sType="产品类别";
					Label1.Text="产品类别";
					Label2.Text="产品类别";
					this.lbPower.Text="11012";
					break;
				case 4://" 产品型号 "
					this.sType="产品型号";
					Label1.Text="产品型号";
					Label2.Text="产品型号";
					this.lbPower.Text="11013";
					break;
				case 5://" 产品规格 "
					this.sType="产品规格";
					Label1.Text="产品规格";
					Label2.Text="产品规格";
					this.lbPower.Text="11014";
					break;
				case 6://"收款方式"
					this.sType="收款方式";
					Label1.Text="收款方式";
					Label2.Text="收款方式";
					this.lbPower.Text="11015";
					break;
					
				case 7://"客户维护费用类别"
					this.sType="客户维护费用类别";
					Label1.Text="客户维护费用类别";
					Label2.Text="客户维护费用类别";
					this.lbPower.Text="11016";
					break;
				case 8://"物料类别"
					this.sType="物料类别";
					Label1.Text="物料类别";
					Label2.Text="物料类别";
					this.lbPower.Text="11017";
					break;
				case 9://"公司类别"
					this.sType="公司类别";
					Label1.Text="公司类别";
					Label2.Text="公司类别";
					this.lbPower.Text="11018";
					break;
					
				case 10://"半成品型号"
					this.sType="半成品型号";
					Label1.Text="半成品型号";
					Label2.Text="半成品型号";
					this.lbPower.Text="11022";
					break;
				case 11://"原材料型号"
					this.sType="原材料型号";
					Label1.Text="原材料型号";
					Label2.Text="原材料型号";
					this.lbPower.Text="11023";
					break;
				case 12://"半成品规格"
					this.sType="半成品规格";
					Label1.Text="半成品规格";
					Label2.Text="半成品规格";
					this.lbPower.Text="11024";
					break;
				case 13://"原材料规格"
					this.sType="原材料规格";
					Label1.Text="原材料规格";
					Label2.Text="原材料规格";
					this.lbPower.Text="11025";
					break;
				case 14://"产品状态"
					this.sType="产品状态";
					Label1.Text="产品状态";
					Label2.Text="产品状态";
					this.lbPower.Text="11026";
					break;
				case 15://"权限组"
					this.sType="权限组";
					Label1.Text="权限组";
					Label2.Text="权限组";
					this.lbPower.Text="11027";
					break;
				case 16://"供应商类别"
					this.sType="供应商类别";
					Label1.Text="供应商类别";
					Label2.Text="供应商类别";
					this.lbPower.Text="11031";
					break;
				case 17://"员工类别"
					this.sType="员工类别";
					Label1.Text="员工类别";
					Label2.Text="员工类别";
					this.lbPower.Text="11032";
					break;
				case 18://"员工职务"
					this.sType="员工职务";
					Label1.Text="员工职务";
					Label2.Text="员工职务";
					this.lbPower.Text="11033";
					break;
				case 19://"配件型号"
					this.sType="配件型号";
					Label1.Text="配件型号";
					Label2.Text="配件型号";
					this.lbPower.Text="11035";
					break;
				case 20://    "配件规格"
					this.sType="配件规格";
					Label1.Text="配件规格";
					Label2.Text="配件规格";
					this.lbPower.Text="11036";
					break;
				case 21://"易耗用品型号"
					this.sType="易耗用品型号";
					Label1.Text="易耗用品型号";
					Label2.Text="易耗用品型号";
					this.lbPower.Text="11038";
					break;
				case 22://"易耗用品规格"
					this.sType="易耗用品规格";
					Label1.Text="易耗用品规格";
					Label2.Text="易耗用品规格";
					this.lbPower.Text="11039";
					break;
				// Codes 100 and 101 give the same caption and the same right code, and that right
				// code is the one case 10 also uses.
				case 100://"帐户类型"
					this.sType="帐户信息";
					Label1.Text="帐户信息";
					Label2.Text="帐户信息";
					this.lbPower.Text="11022";
					break;
				case 101://"费用别类型"
					this.sType="帐户信息";
					Label1.Text="帐户信息";
					Label2.Text="帐户信息";
					this.lbPower.Text="11022";
					break;

			}

		}
		#endregion

		#region 页面载入
		public void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				btnDel.Attributes.Add("onclick","return confirm('是否确定删除？')");	
				// Stores the data type in a label so that later postbacks can restore _DataType
				// from it.
				this.lbType.Text=DataType.ToString();
				InitType(this.DataType);
				string []Goods={"原料类型","半成品类型","产品类型","配件类型","易耗用品类型","帐户类型","费用别型"} ;
				// The array index comes from _GoodsType, so a value outside 0 to 6 throws
				// IndexOutOfRangeException.
				this.Label3.Text=Goods[this._GoodsType];
				ds=db.SelectDataBase("select * from tBaseDataTree where DataType=" + _GoodsType );
				
				AddTreeRoot(null,TreeView1);
				// Defaults the category to the first top-level node's DataID. The guard keeps
				// Nodes[0] from being read on an empty tree.
				if(IsRoot()) txGoodsType.Value=TreeView1.Nodes[0].NodeData;
				
				
				_BindData(1);
				ISPower();
			}
			// PG is set to "ok" by the client script after the add or edit dialog, or by DelData
			// after a delete. It is cleared here so the rebind happens once per resubmit. When
			// ViewState["Page"] is absent, page 1 is used.
			if(PG.Text=="ok")
			{
				PG.Text="";
				if(this.ViewState["Page"]!=null)
				{
					_BindData(Convert.ToInt32(this.ViewState["Page"]));
				}
				else
				{
					_BindData(1);
				}
			}
		}



		#endregion

		#region 添加数到树上
		/// <summary>
		///		添加节点
		/// </summary>
		private void AddTreeRoot(Microsoft.Web.UI.WebControls.TreeNode child,Microsoft.Web.UI.WebControls.TreeView Tr)
		{
			//1、建立视图
			DataView dataSource = new DataView (ds.Tables[0]); 
			//3、遍历视图
			foreach (DataRowView rowView in dataSource)
			{
				//动态添加节点
				Microsoft.Web.UI.WebControls.TreeNode sonNode = new Microsoft.Web.UI.WebControls.TreeNode (); 
				sonNode.Text=rowView["DataValue"].ToString() ;
				sonNode.NodeData=rowView["DataID"].ToString(); //每个节点的值
				// A null child means top level: only rows with an empty ParentDataID are added,
				// and AddTree hangs their descendants under them. For example, rows (1, parent "")
				// and (2, parent 1) give node 1 at the top with node 2 beneath it. Row 2 is
				// skipped at this level.
				if(child==null)
				{
					if(rowView["ParentDataID"].ToString()=="")
					{
						Tr.Nodes.Add(sonNode); 
						AddTree(int.Parse( rowView["DataID"].ToString() ),sonNode,Tr) ;
					}
				}
				else
				{
					child.Nodes.Add(sonNode); 
					AddTree(int.Parse( rowView["DataID"].ToString() ),sonNode,Tr) ;

				}
				
				// Set on every node so the whole tree renders open.
				sonNode.Expanded = true ;

			
			}
		}

		/// <summary>
		/// Adds every row whose ParentDataID equals ParentID under child, then recurses on each new
		/// node, depth first. The recursion ends only at rows that no other row names as parent, so
		/// the ParentDataID links must form a tree.
		/// </summary>
		private void AddTree(int ParentID,Microsoft.Web.UI.WebControls.TreeNode child,Microsoft.Web.UI.WebControls.TreeView Tr)
		{
			//1、建立视图
			DataView dataSource = new DataView (ds.Tables[0]); 
			//2、设置过滤条件
			dataSource.RowFilter = "ParentDataID = " + ParentID.ToString();
			//3、遍历视图
			foreach (DataRowView rowView in dataSource)
			{
				//动态添加节点
				Microsoft.Web.UI.WebControls.TreeNode sonNode = new Microsoft.Web.UI.WebControls.TreeNode (); 
				sonNode.Text=rowView["DataValue"].ToString() ;
				sonNode.NodeData=rowView["DataID"].ToString(); //每个节点的值
				if(child==null)
				{

					Tr.Nodes.Add(sonNode); 
					AddTree(int.Parse( rowView["DataID"].ToString() ),sonNode,Tr) ;
				}
				else
				{
					child.Nodes.Add(sonNode); 
				    AddTree(int.Parse( rowView["DataID"].ToString() ),sonNode,Tr) ;

				}
				sonNode.Expanded = true ;

			
			}
		}
		#endregion

		#region 绑定数据
		/// <summary>
		/// Assigns the baseData field and binds DataGrid1 through DataSource and DataBind, not
		/// through the ConnDs and BindGrid pair used by _BindData.
		/// </summary>
		public void InitGrid(int iDataType,int IndexCellType,int IndexCellen,int IndexCell)
		{
			baseData=new TBaseData() ;
			System.Data.DataSet ds = baseData.GetDataType(iDataType);
			DataGrid1.DataSource =ds;
			DataGrid1.DataBind() ;
		}

		/// <summary>
		/// Rebuilds _DataType from lbType and queries tBaseData by DataType, adding a GoodsID
		/// filter when a category is set. For example, txGoodsType "5" and lbType "3" give "where
		/// GoodsID =5 and DataType=3". int.Parse throws if the hidden value is not numeric. The
		/// grid receives the result through ConnDs and renders it with BindGrid.
		/// </summary>
		private void _BindData(int iCurPage)
		{
			_DataType=Convert.ToInt32( lbType.Text );

			TBaseData baseData=new TBaseData() ;
			string sql ;
			if(txGoodsType.Value!="" )
			{
				sql="select * from tBaseData where GoodsID ="+int.Parse(txGoodsType.Value).ToString() +" and DataType=" + _DataType.ToString();
			}
			else
			{
				sql="select * from tBaseData where DataType=" + _DataType.ToString();
			}

			DataSet dsData = db.SelectDataBase(sql );

			DataGrid1.ConnDs = dsData ;
			DataGrid1.BindGrid() ;
			dsData.Dispose();

		}
		#endregion

		#region 添加数据
		public void btnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{ 
			// The field resets every request, so the data type is read back from lbType.
			this._DataType=Convert.ToInt32( lbType.Text );
			AddData(_DataType);
		}

		/// <summary>
		/// Registers two startup scripts under distinct keys so both are emitted. The first opens
		/// BaseDataEdit.aspx in add mode with the category and data type. showModalDialog blocks,
		/// so the second script runs only after the dialog closes. It sets the element
		/// ProcBaseData1_PG, which depends on this control's instance id, and resubmits so
		/// Page_Load rebinds.
		/// </summary>
		public void AddData( int iDataType )
		{
			string sArgs;
			sArgs="?GoodsType="+this.txGoodsType.Value +"&UpDataType=add&DataType="+iDataType;
			this.Page.ClientScript.RegisterStartupScript(GetType(),"gg","<script language=javascript>window.showModalDialog('../Config/BaseDataEdit.aspx"+sArgs+"','sss','px;dialogLeft=400;dialogTop=300;dialogWidth=400px;dialogHeight=250px;center=yes;help:no;status:no');</script>");
			this.Page.ClientScript.RegisterStartupScript(GetType(),"tt","<script language=javascript>document.all.ProcBaseData1_PG.value='ok';document.forms[0].submit();</script>");

		}
		#endregion

		#region 编辑数据
		/// <summary>
		/// Writes a script straight into the response that reloads the current URL.
		/// </summary>
		public void UpDataset( int IndexCell,int iDataType,int upid)
		{
			string sArgs ;
			sArgs="?UpDataType=updata&Id="+upid+"&DataType="+iDataType;
			string script="<script language=javascript>window.showModalDialog('../Config/BaseDataEdit.aspx"+sArgs+"','sfsfsf','px;dialogLeft=400;dialogTop=300;dialogWidth=400px;dialogHeight=250px;center=yes;help:no;status:no');</script>" ;

			this.Response.Write ("<script language=javascript>" +
				"window.location.href=window.location.href;" +
				"</script>" ) ;
		}
		#endregion

		#region 链接按钮事件--改变数据集的当前行
		public void link_Click(object sender, System.Web.UI.WebControls.CommandEventArgs e)
		{
			// The row's CommandName carries the record id, and Int32.Parse throws if it is not
			// numeric.
			UpDataset(this._IndexCell,this._DataType,Int32.Parse(e.CommandName)  );
		}
		#endregion

		#region 删除数据
		public void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Checks the "D" right server-side against the lbPower code before any delete.
			if(!TGlobal.HaveRight(this.Page,Convert.ToInt32(lbPower.Text),"D","")) return;
			DelData(this._IndexCell);
		}

		/// <summary>
		/// chkID holds the comma-joined values of the checked row boxes; for example "4,7," is
		/// trimmed to "4,7". A Delete result of 0 sets PG to "ok" and resubmits, so the grid
		/// rebinds. Any other result shows an in-use alert instead. Both branches register under
		/// the key "aa", so only one script is emitted.
		/// </summary>
		public void DelData(int IndexCell)
		{
			string strID="";
			if( Request.Form["chkID"]!=null)
			{
				strID=Request.Form["chkID"].ToString().TrimEnd(',');
				if(strID.Length>0)
				{
					baseData= new TBaseData() ;
					if(baseData.Delete(strID)==0) 
					{
						PG.Text="ok";
						this.Page.ClientScript.RegisterStartupScript(GetType(),"aa","<script language=javascript>document.forms[0].submit();</script>");
					}
					else
					{
						this.Page.ClientScript.RegisterStartupScript(GetType(),"aa","<script language=javascript>alert('[错误提示]该数据可能正在被使用！');</script>");	
					}
				}
			}
		}
		#endregion

		#region 时间格式
		protected string myfun1(object dataValue)
		{
			// A null value throws here.
			return dataValue.ToString() ;
		}

		#endregion

		#region 命令列
		protected string myfunEnabled(object enabled)
		{
			// Only the string "0" maps to the disabled label; every other value maps to the
			// enabled label.
			if(enabled.ToString()=="0")return "禁用";
			else return "使用" ;
		}

		#endregion

		#region 页面换页
		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Only moves the page index; BindGrid redraws without issuing a new query here.
			DataGrid1.CurrentPageIndex=e.NewPageIndex;
			DataGrid1.BindGrid();		
		}
		#endregion

		/// <summary>
		/// Returns a javascript: URL for the edit dialog when the user has the "M" right, and an
		/// empty string otherwise. The random query value makes each URL differ, so the browser
		/// does not reuse a cached dialog page. After the dialog closes, the same PG and resubmit
		/// sequence as AddData runs.
		/// </summary>
		protected string myfun(object dataId )
		{
			if(TGlobal.HaveRight(this.Page,Convert.ToInt32(this.lbPower.Text),"M",""))	  
			{
				return "javascript:window.showModalDialog('../Config/BaseDataEdit.aspx?UpDataType=updata&Id="+dataId.ToString()+"&DataType="+this._DataType+"&rand="+new Random().Next().ToString()+"','updata','px;dialogLeft=400;dialogTop=300;dialogWidth=400px;dialogHeight=250px;center=yes;help:no;status:no');document.all.ProcBaseData1_PG.value='ok';document.forms[0].submit();";
			}
			return "";

		}
		#region 判定是否是根节点
		/// <summary>
		/// True when the tree holds at least one node.
		/// </summary>
		private bool IsRoot()
		{
			return this.TreeView1.Nodes.Count >0;
		}
		#endregion

		#region 树上选现改变事件
		private void TreeView1_SelectedIndexChange(object sender, Microsoft.Web.UI.WebControls.TreeViewSelectEventArgs e)
		{
			Microsoft.Web.UI.WebControls.TreeNode tn ;
			tn=TreeView1.GetNodeFromIndex(e.NewNode);
			txGoodsType.Value=tn.NodeData;
			// Convert.ToInt32 of a missing ViewState entry yields 0.
			_BindData(Convert.ToInt32( this.ViewState["Page"] ))	;
		}
		#endregion

		#region datagrid绑定时间
		private void DataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// Only data rows have an entry in DataKeys, so header, footer and pager rows are
			// skipped. With the "M" right, the row gets the same edit dialog script as myfun,
			// keyed by its DataKeys value.
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)	
			{
				if(TGlobal.HaveRight(this.Page,Convert.ToInt32(this.lbPower.Text),"M",""))	  
				{
					string DataID= DataGrid1.DataKeys[e.Item.ItemIndex].ToString() ;
					TGlobal.DataGridBindMouseEvent(e,"javascript:window.showModalDialog('../Config/BaseDataEdit.aspx?UpDataType=updata&Id="+DataID+"&DataType="+this._DataType+"&rand="+new Random().Next().ToString()+"','updata','px;dialogLeft=400;dialogTop=300;dialogWidth=400px;dialogHeight=250px;center=yes;help:no;status:no');document.all.ProcBaseData1_PG.value='ok';document.forms[0].submit();");

				}
			}

		}
		#endregion


		#region 添加新的ID节点
		private void Button1_Click(object sender, EventArgs e)
		{
			this.Response.Write("<script language=javascript>window.location.href=window.location.href;window.location.reload;</script>");
		}


		/// <summary>
		/// Shared by InitGrid and DelData.
		/// </summary>
		private TBaseData baseData;
		#endregion


		#region 权限管理
		/// <summary>
		/// Without the "A" or "D" right, the button's onclick is replaced by an alert that returns
		/// false, so no postback happens. For btnDel this overwrites the confirm added in
		/// Page_Load.
		/// </summary>
		private void ISPower()
		{
			int n_power;
			n_power=Convert.ToInt32(lbPower.Text);
			if(!TGlobal.HaveRight(this.Page,n_power,"A",""))
			{
				this.btnAdd.Attributes.Add("onclick","alert('对不起!您没有权限...');return false;");
			}
			if(!TGlobal.HaveRight(this.Page,n_power,"D",""))
			{
				this.btnDel.Attributes.Add("onclick","alert('对不起!您没有权限...');return false;");
			}
		}
		#endregion

	}
