/*
 * Runs a goods picker: it adapts its labels to an item-kind code, fills a category tree and
 * model/spec dropdowns on first load, then on each request builds a SQL select from the search
 * fields, category and storeroom and passes it to a paged query bound to the grid. Page_Load
 * recovers the category ID from the posted "id" field or ViewState, shows its path, restores the
 * page index and lists. Pager_PageChanged saves the new index and lists again. ListProTable turns
 * the first grid column into radio buttons or checkboxes by MultiSelect. GenJavaScript registers a
 * matching getProIDList that returns the checked values through window.returnValue.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data.OleDb;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZDClass;
using Com.Beldador.Storage;

/// <summary>
/// 产品选择控件。
/// </summary>
public partial class Ascx_ProSelectDetail : UserControlBase
{
	protected Label lblProInfo;
	protected xImageButton.MouseImage miOk;
	protected xImageButton.MouseImage miClose;
	protected System.Web.UI.WebControls.Label LblClass;
	protected Config_TreeView TvproClassList;
	protected System.Web.UI.WebControls.Label lblClassName;
	protected System.Web.UI.WebControls.Label lblProCode;
	protected System.Web.UI.WebControls.TextBox tbGoodsCode;
	protected System.Web.UI.WebControls.TextBox txGoodsName;
	protected System.Web.UI.WebControls.DropDownList DdlProType;
	protected System.Web.UI.WebControls.DropDownList DdlProSpec;
	protected System.Web.UI.WebControls.Label lblProcType;
	protected System.Web.UI.WebControls.DropDownList ddlProcType;
	protected System.Web.UI.WebControls.Label lblStroom;
	protected System.Web.UI.WebControls.TextBox txStoreroomName;
	protected System.Web.UI.WebControls.ImageButton btnQueryStoreroom;
	protected System.Web.UI.WebControls.TextBox txStoreroomID;
	protected System.Web.UI.WebControls.ImageButton ImageButton1;
	protected System.Web.UI.WebControls.DataGrid DgProList;
	protected System.Web.UI.WebControls.Panel plSelectAll;
	protected System.Web.UI.WebControls.TextBox TbPageSize;
	protected Wuqi.Webdiyer.AspNetPager Pager;
	/// <summary>
	/// Hides the base member with a direct cast of Context.Profile, which throws
	/// InvalidCastException if the profile object is not a DefaultProfile.
	/// </summary>
	protected new System.Web.Profile.DefaultProfile  Profile
	{
		get
		{
			return (System.Web.Profile.DefaultProfile)(this.Context.Profile)	;
		}
	}
	protected new System.Web.HttpApplication ApplicationInstance
	{
		get
		{
			return this.Context.ApplicationInstance;
		}
	}


		/// <summary>
		/// Category filter as text; empty means no category condition and no path label. OnInit
		/// resets it on every request before Page_Load sets it.
		/// </summary>
		private string _ClassID;
		private string _ClassName;
		/// <summary>
		///0   代表原材料
		//  1   代表半成品
		//  2   代表产品
		//  3   代表配件
		//  4	代表易耗品
		/// </summary>
		private int _InitType;
		/// <summary>
		/// Only copied into TbPageSize when nonzero; the query itself pages by TGlobal.PAGESIZE,
		/// not by this value.
		/// </summary>
		private int _PageSize;
		private string _TreeRootName;
		private string _Url;
		///总页数
		private int Maxpage;
		///总行数
		private int RecordCount;
		/// <summary>
		/// When true, the query joins the stock table, keeps only rows with CurStoreNums&gt;0, and
		/// the storeroom picker is shown on first load.
		/// </summary>
		public bool ShowStorePro;

		#region 商品属性
		public string ClassName
		{
			set{_ClassName=value;}
			get{return _ClassName;}
		}
		/// <summary>
		///0   代表原材料
		//  1   代表半成品
		//  2   代表产品
		//  3   代表配件
		//  4	代表易耗品
		/// </summary>
		public int InitType
		{
			set{_InitType=value;}
			get{return _InitType;}
		}

		public int PageSize
		{
			set{_PageSize=value;}
			get{return _PageSize;}
		}


		public string TreeRootName
		{
			set{_TreeRootName=value;}
			get{return _TreeRootName;}
		}
		public string Url
		{
			set{_Url=value;}
			get{return _Url;}
		}
		#endregion

		private void BtnAppend_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Re-runs the listing with the current category and search-box values.
		/// </summary>
		private void ddlPageList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListProTable(_ClassID,tbGoodsCode.Text,DdlProType.SelectedValue,DdlProSpec.SelectedValue,txGoodsName.Text);
		}

		private void DgProList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// 产生选择产品的编码类型
		/// </summary>
		private void InitClassType()
		{	
			// Values outside 0-4 leave _ClassName and the three labels as they already were.
			switch(_InitType)
			{
				case 0:_ClassName="原材料";this.LblClass.Text="原材料类别";
					   this.lblProCode.Text="原材料编号";this.lblProInfo.Text="原材料信息";
					break;
				case 1:_ClassName="半成品";this.LblClass.Text="半成品类别";
					   this.lblProCode.Text="半成品编号";this.lblProInfo.Text="半成品信息";
					break;
				case 2:_ClassName="产品";this.LblClass.Text="产品类别";
					   this.lblProCode.Text="产品编号";this.lblProInfo.Text="产品信息";
					break;
				case 3:
					_ClassName="配件";this.LblClass.Text="配件类别";
					this.lblProCode.Text="配件编号";this.lblProInfo.Text="配件信息";
					break;
				case 4:
					_ClassName="易耗品";this.LblClass.Text="易耗品类别";
					this.lblProCode.Text="易耗品编号";this.lblProInfo.Text="易耗品信息";
					break;
			}			
			// Zero keeps whatever TbPageSize already holds.
			if(_PageSize!=0)
			{
				this.TbPageSize.Text=_PageSize.ToString();
			}
 		}

		/// <summary>
		/// Runs from OnInit before base.OnInit, so the handlers are attached before postback events
		/// are raised.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbGoodsCode.TextChanged += new System.EventHandler(this.tbGoodsCode_TextChanged);
			this.DdlProType.SelectedIndexChanged += new System.EventHandler(this.DdlProType_SelectedIndexChanged);
			this.ddlProcType.SelectedIndexChanged += new System.EventHandler(this.ddlProcType_SelectedIndexChanged);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.DgProList.SelectedIndexChanged += new System.EventHandler(this.DgProList_SelectedIndexChanged);
			this.Pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(this.Pager_PageChanged);

		}

		/// <summary>
		/// Builds a WHERE clause from the non-empty filters, picks a plain or stock-joined select,
		/// runs one page of it, binds the grid and rewrites column 0 into selection inputs. Any
		/// exception is written to the response instead of propagating.
		/// </summary>
		private void ListProTable(string classID,string GoodsCode,string ProTypeID,string ProSpecID,string GoodsName)
		{		
			string Where_Str="";
			string Frm_Str="";
			
			try
			{
				// An empty storeroom name means all storerooms, stored as ID 0.
				if(this.txStoreroomName.Text.Equals(""))
				{
					this.txStoreroomID.Text="0";					
				}
				// Normalizes the ID, e.g. "07" becomes "7". Non-numeric text throws
				// FormatException, which is caught below.
				this.txStoreroomID.Text=int.Parse(this.txStoreroomID.Text).ToString();
				System.Text.StringBuilder DateStr=new System.Text.StringBuilder();
				if(!classID.Equals(""))
				{
					// Matches when ",GoodsTypeID," occurs inside the function result wrapped in
					// commas. For example, a result of 3,5,9 becomes ",3,5,9,", and GoodsTypeID 5
					// matches "%,5,%".
					DateStr.Append("\t','+"+TGlobal.GetDBFuncFullName("fnGetClassStr("+classID+","+_InitType+")")+"+',' like '%,'+convert(varchar(50),GoodsTypeID)+',%' and");
				}
				if(!GoodsCode.Equals(""))
				{
					// A prefix match on the code with single quotes doubled; the name filter below
					// matches anywhere in the name.
					DateStr.Append(" GoodsCode like '"+GoodsCode.Replace("'","''")+"%' and");
				}
				if(!GoodsName.Equals(""))
				{
					DateStr.Append(" GoodsName like '%"+GoodsName.Replace("'","''")+"%' and");
				}
				// "0" is the "-选择型号-" placeholder inserted in Page_Load, so it adds no condition.
				// A non-numeric value throws.
				if(!ProTypeID.Equals("")&&int.Parse(ProTypeID)!=0)
				{
					DateStr.Append(" ModelID="+ProTypeID+" and");
				}
				if(!ProSpecID.Equals("")&&int.Parse(ProSpecID)!=0)
				{
					DateStr.Append(" SpecID="+ProSpecID+" and");
				}
				// The value "none" skips the procType condition.
				if(!this.ddlProcType.SelectedValue.Equals("none"))
				{
					DateStr.Append(" procType="+this.ddlProcType.SelectedValue+" and");
				}
				 
				// Each fragment ends in " and", so a fixed condition must follow. For example,
				// code A1 with kind 2 and no stock view gives " where tGoods.DelFlag=1 and
				// GoodsCode like 'A1%' and tGoods.GoodsType=2".
				if(DateStr.Length>0)
				{
					if(this.ShowStorePro)
					{
						Where_Str=" where tGoods.DelFlag=1 and "+DateStr.ToString()+" tGoods.CurStoreNums>0 and TGoods.GoodsType="+this._InitType;	
					}
					else
					{
						Where_Str=" where tGoods.DelFlag=1 and "+DateStr.ToString()+" tGoods.GoodsType="+this._InitType;	
					}
				}
				else
				{
					if(this.ShowStorePro)				
						Where_Str=" where  tGoods.DelFlag=1 and tGoods.GoodsType="+this._InitType+" and tGoods.CurStoreNums>0 ";	
					else
						Where_Str=" where  tGoods.DelFlag=1 and tGoods.GoodsType="+this._InitType;	
				}
				
				///存储过程需要的参数
				if(this.ShowStorePro)	
				{
					///是否是仓库商品
					Frm_Str="select  Tgoods.GoodsID,Tgoods.GoodsCode, Tgoods.GoodsName,Tgoods.UnitName, Tgoods.Color,"+
																	    " Tgoods.Model, Tgoods.Spec, case "+this.txStoreroomID.Text+" when 0 then Tgoods.CurStoreNums else "+
																		TGlobal.GetDBFuncFullName("fnGetGoodsStoreNums(Tgoods.GoodsID,"+this.txStoreroomID.Text+")")+
																		" end CurStoreNums,Tgoods.Price,"+
																		"Tgoods.memo"+
																		" from Tgoods join "+
																		"(select distinct GoodsID from tProductStoreNums ";
					// The distinct-GoodsID subquery keeps only goods that have stock rows: in any
					// storeroom for ID 0, otherwise only in the chosen one. The CurStoreNums
					// column above likewise switches between the goods total and the per-storeroom
					// function.
					if(!this.txStoreroomID.Text.Equals("0"))
					{
						Frm_Str+=" where StoreHouseID="+this.txStoreroomID.Text;
					}
					Frm_Str+=" )tProductStoreNums on Tgoods.goodsID=tProductStoreNums.GoodsID "+
																	"";
					Frm_Str=Frm_Str+Where_Str;
				}
				else
				{
					Frm_Str="select  Tgoods.GoodsID,Tgoods.GoodsCode, Tgoods.GoodsName,Tgoods.UnitName, Tgoods.Color,"+
																	    " Tgoods.Model, Tgoods.Spec, Tgoods.CurStoreNums,Tgoods.Price,"+
																		"Tgoods.memo"+
																		" from Tgoods ";					
					Frm_Str=Frm_Str+Where_Str;
				}					
				
				// Uses GoodsID as the key, ordering by GoodsCode ascending, at the pager's current
				// page; RecordCount and Maxpage come back by reference.
				DataSet resultDS = DBClass.procedurePageQuery(Frm_Str,"GoodsID","GoodsCode ASC",Pager.CurrentPageIndex,TGlobal.PAGESIZE, ref RecordCount,ref Maxpage);

				DgProList.DataSource=resultDS;
				DgProList.DataBind();
				// Uses the same page size the query used, so the pager's page count matches the
				// rows returned.
				this.Pager.PageSize=Com.Beldador.Storage.TGlobal.PAGESIZE;
				this.Pager.RecordCount=this.RecordCount;	


				//把结果格式化为所需要的格式
				for(int i=0;i<DgProList.Items.Count;i++)
				{
					// Single mode: a radio whose value is "cell0,cell1" and which calls
					// getProIDList on click. Otherwise a checkbox holding cell0 only. The original
					// cell text is overwritten, so columns 0 and 1 must hold the values to return.
					if(MultiSelect==0) 
					{
						DgProList.Items[i].Cells[0].Text=
							"<input type='radio' name='proID' onclick='getProIDList();'"+
							" value='"+DgProList.Items[i].Cells[0].Text+","+
							DgProList.Items[i].Cells[1].Text+"' >";
					}
			
					else
					{
						DgProList.Items[i].Cells[0].Text="<input type='checkbox' name='proID'"+
							" value='"+DgProList.Items[i].Cells[0].Text+"' >";
					}					
				}

				// Select-all makes no sense with radio buttons, so the panel is hidden.
				if(MultiSelect==0)
				{
					this.plSelectAll.Visible=false;				
				}
			}
			catch(Exception e)
			{
				// The grid keeps its previous binding; only the message is written.
				Response.Write("<P align='center' style='color:red' >"+e.Message+"</P>");	
			}
		}
		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
			// Set after base.OnInit, so it is empty before Page_Load runs.
			this._ClassID="";
			((System.Web.UI.WebControls.WebControl)this.miOk).Attributes.Add("onclick","getProIDList()");
			((System.Web.UI.WebControls.WebControl)this.miClose).Attributes.Add("onclick","closeWin()");
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			GenJavaScript();
			//如果是带入仓库参数则进行默认选择
			if(!Page.IsPostBack)
			{
				// On first load, a storeRoomID in the query string preselects that storeroom and
				// looks up its name. Non-numeric input throws here, outside any catch.
				if(Request.QueryString["storeRoomID"]!=null&&Request.QueryString["storeRoomID"].ToString()!="")
				{
					this.txStoreroomID.Text=Request.QueryString["storeRoomID"].ToString();
					TStoreHouse storehouse= new TStoreHouse(int.Parse(this.txStoreroomID.Text));
					this.txStoreroomName.Text=storehouse.HouseName;
				}
			}
			// A non-empty posted id is parsed as an int, which throws on non-numeric input, and
			// saved to ViewState. An empty id falls back to the saved value so paging keeps the
			// category. With no id field at all, _ClassID stays empty.
			if(Request.Form["id"]!=null)
			{
				if(Request.Form["id"].ToString()!="")
				{ 
					this._ClassID=int.Parse(Request.Form["id"]).ToString(); 
					//把_classID存于ViewState中，当换页时用。
					this.ViewState["ClassID"]=_ClassID;
				}
				else
				{
					if(this.ViewState["ClassID"]!=null)
					{
						this._ClassID=(string)this.ViewState["ClassID"];
					}
					else
					{
						this._ClassID=""; 
					}
				}
			}

			//如果ClassID不为""，则显示类别路径
			if(!_ClassID.Equals(""))
			{
				// Only the first column of the first row is used, as the path label. The reader
				// and connection are closed afterwards.
				SqlDataReader dbreader= ZDClass.DBClass.Query("select "+TGlobal.GetDBFuncFullName("fnGetParentClassStr("+_ClassID+","+_InitType+")")+" as navigatorLink");
				if(dbreader.Read())
				{
					lblClassName.Text=dbreader[0].ToString();
				}
				dbreader.Close();
				ZDClass.DBClass.CloseConnection();
			}
			if(!this.Page.IsPostBack)
			{
				#region 如果是展现仓库商品
				// Wires the storeroom button to the client JumpStoreroom with the client IDs of
				// both text boxes. "return false" stops the postback.
				if(this.ShowStorePro)
				{
					StringBuilder js=new StringBuilder();
					this.lblStroom.Visible=true;
					this.txStoreroomName.Visible=true;
					this.btnQueryStoreroom.Visible=true;
					js.Append("JumpStoreroom('");
					js.Append(txStoreroomName.ClientID);
					js.Append("','");
					js.Append(txStoreroomID.ClientID);
					js.Append("');"+"return false;");
					this.btnQueryStoreroom.Attributes.Add("onclick",js.ToString());
				}
				#endregion
				// Must run before the tree and dropdowns so the labels reflect _InitType.
				this.InitClassType();
				//初始化类别树
				this.TvproClassList.TableName="tBaseDataTree";
				this.TvproClassList.ParentIDColName="ParentDataID";
				this.TvproClassList.IDColName="DataID";
				this.TvproClassList.NameColnm="DataValue";
				this.TvproClassList.CheckBox=false;
				this.TvproClassList.Expanded=true;
				this.TvproClassList.IsCreatTree=true;
				this.TvproClassList.MyUrl=this._Url;
				this.TvproClassList.RootName=this._TreeRootName;
				// Limits the tree to rows whose DataType equals the item kind.
				this.TvproClassList.Swhere=" and DataType = "+this._InitType.ToString();

				//初始化产品型号下拉列表
				TDetailOfSell tgoods=new TDetailOfSell();
				DataSet resultDS;
				// Each kind passes its own code to GetClassList; kinds 2, 3, 4 and any other value
				// share one code. The specification list below follows the same pattern.
				switch(this._InitType)
				{
					case 0:resultDS=tgoods.GetClassList(0,11);break;
					case 1:resultDS=tgoods.GetClassList(0,10);break;
					case 2:resultDS=tgoods.GetClassList(0,4); break; 
					case 3:resultDS=tgoods.GetClassList(0,4); break; 
					case 4:resultDS=tgoods.GetClassList(0,4); break; 
					default: resultDS=tgoods.GetClassList(0,4); break;
				}
				DdlProType.DataSource=resultDS.Tables[0];
				DdlProType.DataTextField="DataValue";
				DdlProType.DataValueField="DataID";
				DdlProType.DataBind();
				resultDS.Dispose();
				tgoods=null;
				//添加请选择项
				ListItem ListHead = new ListItem("-选择型号-", "0");
				DdlProType.Items.Insert(0, ListHead); 							
				//初始化产品规格下拉列表
				TDetailOfSell tgoods1=new TDetailOfSell();
  
				switch(_InitType)
				{
					case 0:resultDS =tgoods1.GetClassList(0,13);break;
					case 1:resultDS =tgoods1.GetClassList(0,12);break;
					case 2:resultDS =tgoods1.GetClassList(0,5); break;
					case 3:resultDS =tgoods1.GetClassList(0,5); break;
					case 4:resultDS =tgoods1.GetClassList(0,5); break;
					default: resultDS =tgoods1.GetClassList(0,5); break;
				}
				DdlProSpec.DataSource=resultDS.Tables[0];
				DdlProSpec.DataTextField="DataValue";
				DdlProSpec.DataValueField="DataID";
				DdlProSpec.DataBind();
					resultDS.Dispose();
				tgoods1=null;
				//添加请选择项
				ListItem ListHead2 = new ListItem("-选择规格-", "0");
				DdlProSpec.Items.Insert(0, ListHead2); 
			}			
		
			// Defaults to "1" on first use. Pager_PageChanged stores an int, so ToString is used
			// to read either form.
			if(this.ViewState["CurrentPageIndex"]==null)
			{
				this.ViewState["CurrentPageIndex"]="1";
			}
			this.Pager.CurrentPageIndex=int.Parse(this.ViewState["CurrentPageIndex"].ToString());
			// Rebuilds the grid on every load, first request and postback alike, using the current
			// filter controls.
			ListProTable(_ClassID,tbGoodsCode.Text,DdlProType.SelectedValue,DdlProSpec.SelectedValue,txGoodsName.Text);			
		}


		/// <summary>
		/// Saves the index so the next request's Page_Load restores the same page.
		/// </summary>
		public new void Pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			/// 把当前页面的下标点保存
			this.ViewState["CurrentPageIndex"]=e.NewPageIndex;
			this.Pager.CurrentPageIndex=e.NewPageIndex;			
			ListProTable(_ClassID,tbGoodsCode.Text,DdlProType.SelectedValue,DdlProSpec.SelectedValue,txGoodsName.Text);			
 		}										
		/// <summary>
		/// 0 gives radio buttons and the single-pick script; 1 gives checkboxes and the comma-list
		/// script.
		/// </summary>
		public int MultiSelect=1;
		#region 设置js脚本
		/// <summary>
		/// Emits one version of getProIDList, chosen by MultiSelect, for the OK button and the
		/// radio clicks to call.
		/// </summary>
		private void GenJavaScript()
		{
			StringBuilder strBuilder=new StringBuilder();
			if(MultiSelect==1)
			{
				strBuilder.Append("<script language='JavaScript' >\n");
				strBuilder.Append("function getProIDList()\n");
				strBuilder.Append("{\n");
				strBuilder.Append("var proList='';\n");
				strBuilder.Append("if(document.forms[0].proID!=null)\n");
				strBuilder.Append("{\n");
				// A lone checkbox has no length, so it is read directly. Otherwise checked values
				// are joined, e.g. 12 and 15 become "12,15," and the trailing comma is trimmed to
				// "12,15".
				strBuilder.Append("if(document.forms[0].proID.length==null)\n");
				strBuilder.Append("{\n");
				strBuilder.Append("if(document.forms[0].proID.checked)\n");
				strBuilder.Append("proList=document.forms[0].proID.value;\n");
				strBuilder.Append("}\n");
				strBuilder.Append("else\n");
				strBuilder.Append("{\n");
				strBuilder.Append("for(var I=0;I<document.forms[0].proID.length;I++)\n");
				strBuilder.Append("{\n");
				strBuilder.Append("if(document.forms[0].proID[I].checked)\n");
				strBuilder.Append("proList=proList+document.forms[0].proID[I].value+',';\n");
				strBuilder.Append("}\n");
				strBuilder.Append("if(proList.length>0)\n");
				strBuilder.Append("proList=proList.substring(0,proList.length-1);\n");
				strBuilder.Append("}\n");
				strBuilder.Append("window.returnValue=proList;\n");
				strBuilder.Append("window.close();\n");
				strBuilder.Append("}\n");
				strBuilder.Append("}\n");
				strBuilder.Append("</script>\n");
			}
			else
			{//选择单个商品
				strBuilder.Append("<script language='JavaScript' >\n");
				strBuilder.Append("function getProIDList()\n");
				strBuilder.Append("{\n");
				strBuilder.Append("var proList='';\n");
				// Returns the value of the first checked element anywhere in the form, or '0' when
				// no proID inputs exist.
				strBuilder.Append("if(document.forms[0].proID!=undefined)\n");
				strBuilder.Append("{\n");
				strBuilder.Append("for(var i=0;i<document.forms[0].length;i++)\n");
				strBuilder.Append("{\n");
				strBuilder.Append("if(document.forms[0].elements[i].checked)\n");
				strBuilder.Append("{\n");
				strBuilder.Append("proList=document.forms[0].elements[i].value;\n"); 
				strBuilder.Append("break;\n");
				strBuilder.Append("}\n");
				strBuilder.Append("}\n");
				strBuilder.Append("}\n");
				strBuilder.Append("else\n");
				strBuilder.Append("proList='0';\n");
				strBuilder.Append("window.returnValue=proList;\n");
				strBuilder.Append("window.close();\n");
				strBuilder.Append("}\n");
				strBuilder.Append("</script>\n");
			}
			// Registered under the key "selectPro" for the page type; a second registration under
			// the same key is ignored.
			this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(),"selectPro", strBuilder.ToString());
		}
		#endregion

		private void ddlProcType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		private void DdlProType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void tbGoodsCode_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void DdlProSpec_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}
	}
