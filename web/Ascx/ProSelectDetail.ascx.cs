/*
 * Lets a user pick goods from a category tree, filter fields and a paged grid, then returns the
 * choice to the opening window through a getProIDList script that sets window.returnValue and
 * closes it. Page_Load runs on every request: it registers the script, restores the chosen
 * category from the posted "id" field or ViewState, and on first load fills labels, the tree and
 * the model and spec dropdowns, then calls ListProTable. ListProTable turns the filters into a SQL
 * where clause, fetches one page and rewrites the first grid column as proID inputs, which the
 * script reads. The pager keeps its page index in ViewState.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using Wuqi.Webdiyer;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

    /// <summary>
    /// Summary description for ProSelectDetail.
    /// </summary>
    public partial class Ascx_ProSelectDetail : UserControlBase
    {
        /// <summary>
        /// Read by GenJavaScript and ListProTable: 1 gives checkboxes and a script that joins every
        /// checked value, while 0 gives radio buttons valued "id,code", a script that takes the
        /// first checked element, and a hidden plSelectAll panel.
        /// </summary>
        public int MultiSelect = 1;
        #region 属性
        /// <summary>
        /// Overwritten by InitClassType on first load whenever InitType is 0 to 4, so a value
        /// assigned from outside only survives for other types.
        /// </summary>
        public string ClassName
        {
            get { return _ClassName; }
            set { _ClassName = value; }
        }

        /// <summary>
        /// Goods type code that drives the captions, the tree's DataType filter, which model and
        /// spec lists are loaded, and the GoodsType term that every query includes.
        /// </summary>
        public int InitType
        {
            get { return _InitType; }
            set { _InitType = value; }
        }
        
        /// <summary>
        /// Only copied into TbPageSize, and only when non-zero; the grid query pages by
        /// TGlobal.PAGESIZE instead.
        /// </summary>
        public int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        public string TreeRootName
        {
            get { return _TreeRootName; }
            set { _TreeRootName = value; }
        }

        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }
        #endregion

        #region 变量声明
        /// <summary>
        /// Filled by procedurePageQuery as an out value; only RecordCount is passed on, to the
        /// pager.
        /// </summary>
        private int Maxpage;
        private int RecordCount;
        /// <summary>
        /// Empty string means no category filter; OnInit resets it each request and Page_Load
        /// restores it, so it never carries over on its own.
        /// </summary>
        private string _ClassID;			//选择的商品类别
        private string _ClassName;			//类别名称
        private int _InitType;				//商品类型
        private int _PageSize;					//页面大小
        private string _TreeRootName;			//树的根节点名
        private string _Url;				//树节点的URL
        /// <summary>
        /// When true, Page_Load shows the storeroom picker and ListProTable keeps only goods with
        /// CurStoreNums above zero that have rows in tProductStoreNums.
        /// </summary>
        public bool ShowStorePro;			//是否显示有库存的物品
        #endregion

        private void BtnAppend_Click(object sender, System.EventArgs e)
        {
        }
        private void ddlProcType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void DgProList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			
        }

		/// <summary>
		/// With several proID checkboxes the multi-select script returns their checked values
		/// joined by commas, e.g. 5 and 9 checked gives "5,9" after the trailing comma is cut; a
		/// single checkbox has no length, so its value is used directly. If no proID exists, that
		/// script neither sets a value nor closes the window, while the single-select one returns
		/// '0'.
		/// </summary>
		private void GenJavaScript()
		{
			System.Text.StringBuilder Strb=new System.Text.StringBuilder();
		    if(MultiSelect==1)
            {			
			    Strb.Append("<script language='JavaScript' >\n");
			    Strb.Append("function getProIDList()\n");
			    Strb.Append("{\n");
			    Strb.Append("var proList='';\n");

			    Strb.Append("if(document.forms[0].proID!=null)\n");
			    Strb.Append("{\n");
			    Strb.Append("if(document.forms[0].proID.length==null)\n");
			    Strb.Append("{\n");
			    Strb.Append("if(document.forms[0].proID.checked)\n");
			    Strb.Append("proList=document.forms[0].proID.value;\n");
			    Strb.Append("}\n");
			    Strb.Append("else\n");
			    Strb.Append("{\n");
                Strb.Append("for(var I=0;I<document.forms[0].proID.length;I++)\n");
			    Strb.Append("{\n");
			    Strb.Append("if(document.forms[0].proID[I].checked)\n");
			    Strb.Append("proList=proList+document.forms[0].proID[I].value+',';\n");
			    Strb.Append("}\n");
			    Strb.Append("if(proList.length>0)\n");
			    Strb.Append("proList=proList.substring(0,proList.length-1);\n");
			    Strb.Append("}\n");
			    Strb.Append("window.returnValue=proList;\n");
				
			    Strb.Append("window.close();\n");
			    Strb.Append("}\n");
			    Strb.Append("}\n");
                Strb.Append("</script>\n");
            }
		    else
		    {
                Strb.Append("<script language='JavaScript' >\n");
                Strb.Append("function getProIDList()\n");
                Strb.Append("{\n");
                Strb.Append("var proList='';\n");
                Strb.Append("if(document.forms[0].proID!=undefined)\n");
                Strb.Append("{\n");
                // Scans every form element, not only proID, and stops at the first checked one.
                Strb.Append("for(var i=0;i<document.forms[0].length;i++)\n");
                Strb.Append("{\n");
                Strb.Append("if(document.forms[0].elements[i].checked)\n");
                Strb.Append("{\n");
                Strb.Append("proList=document.forms[0].elements[i].value;\n");
                Strb.Append("break;\n");
                Strb.Append("}\n");
                Strb.Append("}\n");
                Strb.Append("}\n");
                Strb.Append("else\n");
                Strb.Append("proList='0';\n");
                Strb.Append("window.returnValue=proList;\n");
                Strb.Append("window.close();\n");
                Strb.Append("}\n");
                Strb.Append("</script>\n");
            }
            // Keyed by page type and "selectPro", so the block is emitted once per page even if
            // this method runs again.
            this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType() ,"selectPro",Strb.ToString());
		}

        private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
        }

        /// <summary>
        /// Types outside 0 to 4 match no case and leave the class name and the three label captions
        /// as they were.
        /// </summary>
        private void InitClassType()
        {
            switch (_InitType)
			{
				case 0:
					_ClassName = "原材料";
					LblClass.Text = "原材料类别";
					lblProCode.Text = "原材料编号";
					lblProInfo.Text="原材料信息";
					break;
				case 1:
					_ClassName = "半成品";
					LblClass.Text = "半成品类别";
					lblProCode.Text = "半成品编号";
					lblProInfo.Text="半成品信息";
					break;
				case 2:
					_ClassName = "产品";
					LblClass.Text = "产品类别";
					lblProCode.Text = "产品编号";
					lblProInfo.Text="产品信息";
					break;
				case 3:
					_ClassName = "配件";
					LblClass.Text = "配件类别";
					lblProCode.Text = "配件编号";
					lblProInfo.Text="配件信息";
					break;
				case 4:
					_ClassName = "易耗品";
					LblClass.Text = "易耗品类别";
					lblProCode.Text = "易耗品编号";
					lblProInfo.Text="易耗品信息";
					break;
			}
			if (_PageSize!=0)
			{
			
				TbPageSize.Text=_PageSize.ToString();
			}
        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Field reset comes after base initialisation; Page_Load later refills it from the
            // posted "id" or ViewState.
            base.OnInit(e);
            _ClassID = "";
			
            // Binds the toolbar buttons to client-side functions, so these clicks run in the
            // browser rather than posting back.
            miOk.Attributes.Add("onclick","getProIDList()");
            miClose.Attributes.Add("onclick","closeWin()");
		
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
			this.tbGoodsCode.TextChanged += new System.EventHandler(this.tbGoodsCode_TextChanged);
			this.DdlProType.SelectedIndexChanged += new System.EventHandler(this.DdlProType_SelectedIndexChanged);
			this.ddlProcType.SelectedIndexChanged += new System.EventHandler(this.ddlProcType_SelectedIndexChanged);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.DgProList.SelectedIndexChanged += new System.EventHandler(this.DgProList_SelectedIndexChanged);
			this.Pager.PageChanged+=new PageChangedEventHandler(Pager_PageChanged);
		
        }
        #endregion

        /// <summary>
        /// Every filter clause ends in " and" so the fixed DelFlag, stock and GoodsType terms can
        /// follow. Example: code "A1", model "3", type 2 and no stock filter give " where
        /// tGoods.DelFlag=1 and  GoodsCode like 'A1%' and ModelID=3 and tGoods.GoodsType=2". Errors
        /// are caught and written into the response as a red paragraph.
        /// </summary>
        private void ListProTable(string classID,string GoodsCode,string ProTypeID,string ProSpecID,string GoodsName)
		{
			string swhere="";
            string ssql = "";
			try
			{
                // An empty storeroom name means all storerooms, coded as 0.
                if (txStoreroomName.Text.Equals(""))
                {
                    txStoreroomID.Text = "0";
                }
                int storeroomID;
                // The storeroom id is pasted into SQL below, so anything non-numeric falls back to
                // 0.
                if (!int.TryParse(txStoreroomID.Text, out storeroomID))
                {
                    txStoreroomID.Text = "0";
                }
                System.Text.StringBuilder strb = new System.Text.StringBuilder();
				// Wraps the class list from fnGetClassStr in commas and matches ",id," so ids
				// match whole, e.g. list "3,12" becomes ",3,12," and GoodsTypeID 12 matches
				// "%,12,%", but 1 does not.
				if(!classID.Equals(""))
					strb.Append("\t','+"+ Com.Beldador.Storage.TGlobal.GetDBFuncFullName("fnGetClassStr(" + classID + "," +_InitType+ ")") + "+',' like '%,'+convert(varchar(50),GoodsTypeID)+',%' and");
				// Code is a prefix match and name a contains match; single quotes are doubled for
				// the literal.
				if(!GoodsCode.Equals(""))
					strb.Append(" GoodsCode like '"+GoodsCode.Replace("'","''")+"%' and");
				if(!GoodsName.Equals(""))
					strb.Append(" GoodsName like '%"+GoodsName.Replace("'","''")+"%' and");
				
				// "0" is the dropdown placeholder and adds no filter; a non-numeric value makes
				// int.Parse throw into the catch block.
				if(!ProTypeID.Equals("") && int.Parse(ProTypeID)!=0)
					strb.Append(" ModelID="+ProTypeID+" and");

				if(!ProSpecID.Equals("") && int.Parse(ProSpecID)!=0)
					strb.Append(" SpecID="+ProSpecID+" and");
				
				// "none" is the unfiltered choice for processing type.
				if (!ddlProcType.SelectedValue.Equals("none")) 
				{
					strb.Append(" procType="+ ddlProcType.SelectedValue +" and");
				}
                
                if (strb.Length > 0)
                {
                    if (ShowStorePro)
                    {
                        swhere = " where tGoods.DelFlag=1 and " + strb.ToString() + " tGoods.CurStoreNums>0 and TGoods.GoodsType=" + _InitType;
                    }
                    else
                    {
                        swhere = " where tGoods.DelFlag=1 and " + strb.ToString() + " tGoods.GoodsType=" + _InitType;
                    }
                }
                else
                {
                    if (ShowStorePro)
                    {
                        swhere = " where  tGoods.DelFlag=1 and tGoods.GoodsType=" + _InitType+" and tGoods.CurStoreNums>0 ";
                    }
                    else
                    {
                        swhere = " where  tGoods.DelFlag=1 and tGoods.GoodsType=" + _InitType;
                    }
                }
                // Storeroom 0 shows the total CurStoreNums, any other id the per-store figure from
                // fnGetGoodsStoreNums. The join on distinct GoodsID from tProductStoreNums,
                // narrowed to that storeroom when one is set, keeps only goods with stock rows
                // there.
                if (ShowStorePro)
                {
                    ssql = "select  Tgoods.GoodsID,Tgoods.GoodsCode, Tgoods.GoodsName,Tgoods.UnitName, Tgoods.Color, Tgoods.Model, Tgoods.Spec, " +
                        "case " + txStoreroomID.Text + " when 0 then Tgoods.CurStoreNums else " + Com.Beldador.Storage.TGlobal.GetDBFuncFullName("fnGetGoodsStoreNums(Tgoods.GoodsID," + txStoreroomID.Text + ")") +
                        " end CurStoreNums,Tgoods.Price,Tgoods.memo from Tgoods "+
                        "join (select distinct GoodsID from tProductStoreNums ";
                    if (!txStoreroomID.Text.Equals("0"))
                    {
                        ssql = ssql + " where StoreHouseID=" + txStoreroomID.Text;
                    }
                    ssql = ssql + " )tProductStoreNums on Tgoods.goodsID=tProductStoreNums.GoodsID " + swhere;
                }
                else
                {
                    ssql = "select  Tgoods.GoodsID,Tgoods.GoodsCode, Tgoods.GoodsName,Tgoods.UnitName, Tgoods.Color, Tgoods.Model, Tgoods.Spec, Tgoods.CurStoreNums,Tgoods.Price,Tgoods.memo from Tgoods " + swhere;
                }
                // Pages on GoodsID in GoodsCode order at the pager's current index, also returning
                // the total row count and page count.
                DataSet ds= ZDClass.DBClass.procedurePageQuery(ssql,
					"GoodsID", "GoodsCode ASC",Pager.CurrentPageIndex,Com.Beldador.Storage.TGlobal.PAGESIZE,out RecordCount,out Maxpage);
                DgProList.DataSource =ds;
                DgProList.DataBind();
                Pager.PageSize = Com.Beldador.Storage.TGlobal.PAGESIZE;
                Pager.RecordCount = RecordCount;

                // Runs after binding, so cell 0 still holds the bound id text. A radio gets
                // "id,code", e.g. "15,A100", and calls getProIDList on click so one choice closes
                // the window; a checkbox gets the id alone.
                for (int i = 0; i < DgProList.Items.Count; i++)
                {
					if(MultiSelect==0)
					{
						DgProList.Items[i].Cells[0].Text="<input type='radio' name='proID' onclick='getProIDList();' value='"+DgProList.Items[i].Cells[0].Text+","+DgProList.Items[i].Cells[1].Text+"' >";
					}
					else
					{
						DgProList.Items[i].Cells[0].Text="<input type='checkbox' name='proID' value='"+DgProList.Items[i].Cells[0].Text+"' >";
					}
                }
				if(MultiSelect==0)
				{
					plSelectAll.Visible=false;
				}
			}
			catch(Exception ex)
			{Response.Write("<P align='center' style='color:red' >"+ex.Message+"</P>");}
		}

        private void DdlProType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void DdlProSpec_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void ddlPageList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Re-runs the listing with the current filter controls, just as Page_Load does.
            ListProTable(_ClassID,tbGoodsCode.Text,DdlProType.SelectedValue,DdlProSpec.SelectedValue,txGoodsName.Text);
        }

		private void tbGoodsCode_TextChanged(object sender, System.EventArgs e)
		{
		}

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Registered on every request, postbacks included, so the Ok button always finds
            // getProIDList.
            GenJavaScript(); 

            // Only on first load; a non-numeric storeRoomID makes int.Parse throw, outside any try
            // block.
            if(!Page.IsPostBack 
                && Request.QueryString["storeRoomID"]!=null && Request.QueryString["storeRoomID"].ToString()!="")
            {
                txStoreroomID.Text = Request.QueryString["storeRoomID"].ToString();

                Com.Beldador.Storage.TStoreHouse tStoreHouse = new Com.Beldador.Storage.TStoreHouse(int.Parse(txStoreroomID.Text));
                txStoreroomName.Text = tStoreHouse.HouseName;
            }

            //如果通过表单传入当前树节点ID
            if(Request.Form["id"]!=null)
            {
                int classIdValue;
                // A blank or non-numeric posted id falls back to the id stored in ViewState, which
                // lasts across postbacks; without a posted id, the category stays empty.
                if(Request.Form["id"].ToString()!="" && int.TryParse(Request.Form["id"], out classIdValue))
                {
                    _ClassID = classIdValue.ToString();
                    ViewState["ClassID"] = _ClassID;
                }
                else if (ViewState["ClassID"] != null)
                    _ClassID = ViewState["ClassID"].ToString();
                else
                    _ClassID = "";
            }

            // Shows the breadcrumb returned by fnGetParentClassStr, then closes the reader and the
            // connection.
            if (!_ClassID.Equals(""))
            {
                //显示当前类别的导航链接
                SqlDataReader reader = ZDClass.DBClass.Query("select " + Com.Beldador.Storage.TGlobal.GetDBFuncFullName("fnGetParentClassStr(" + _ClassID + "," + _InitType + ")") + " as navigatorLink");
                if (reader.Read())
                    lblClassName.Text = reader[0].ToString();
                reader.Close();
                ZDClass.DBClass.CloseConnection();
            }

            if(!Page.IsPostBack)
            {				
                if(ShowStorePro)
                {
                    System.Text.StringBuilder Strb=new System.Text.StringBuilder();
                    lblStroom.Visible=true;
                    txStoreroomName.Visible=true;
                    btnQueryStoreroom.Visible=true;
					
                    // Builds "JumpStoreroom('nameId','idId');return false;" so the button fills
                    // both text boxes in the browser without posting back.
                    Strb.Append("JumpStoreroom('");
                    Strb.Append(txStoreroomName.ClientID);
                    Strb.Append("','");
                    Strb.Append(txStoreroomID.ClientID);
                    Strb.Append("');return false;");
                    btnQueryStoreroom.Attributes.Add("onclick",Strb.ToString());
                }
                // Must run before the tree and dropdowns are set up, since it fixes captions and
                // the class name from InitType.
                InitClassType();
                
                TvproClassList.TableName="tBaseDataTree";
                TvproClassList.ParentIDColName="ParentDataID";
                TvproClassList.IDColName="DataID";
                TvproClassList.NameColnm="DataValue";
                TvproClassList.CheckBox=false;
                TvproClassList.Expanded=true;	
                TvproClassList.IsCreatTree=true;	
                TvproClassList.MyUrl = _Url;
            
                TvproClassList.RootName = _TreeRootName;
                // Limits the tree to nodes whose DataType equals InitType.
                TvproClassList.Swhere=" and DataType = " + _InitType.ToString();

                //获取商品类型列表
                DataSet tDataSet;
                Com.Beldador.Storage.TDetailOfSell tDetailOfSell = new Com.Beldador.Storage.TDetailOfSell();
                // Types 2, 3, 4 and any other value all load the same list; only 0 and 1 have
                // their own.
                switch (_InitType)
                {
                    case 0:
                        tDataSet = tDetailOfSell.GetClassList(0, 11);
                        break;
                    case 1:
                        tDataSet = tDetailOfSell.GetClassList(0, 10);
                        break;
                    case 2:
                        tDataSet = tDetailOfSell.GetClassList(0, 4);
                        break;
                    case 3:
                        tDataSet = tDetailOfSell.GetClassList(0, 4);
                        break;
                    case 4:
                        tDataSet = tDetailOfSell.GetClassList(0, 4);
                        break;
                    default:
                        tDataSet = tDetailOfSell.GetClassList(0, 4);
                        break;
                }
                
                this.DdlProType.DataSource = tDataSet.Tables[0];
                this.DdlProType.DataTextField = "DataValue";
                this.DdlProType.DataValueField = "DataID";
                this.DdlProType.DataBind();  
                tDataSet.Dispose();
                tDetailOfSell = null;
                
                // Value "0" is what ListProTable reads as no model filter.
                ListItem item = new ListItem("-选择型号-","0");
                this.DdlProType.Items.Insert(0,item); //插入一个记录使其显示为请选择

                //生成商品规格列表
                Com.Beldador.Storage.TDetailOfSell tSpecDetailOfSell = new Com.Beldador.Storage.TDetailOfSell();
                // Same split as the model list: 0 and 1 each load their own spec list, every other
                // type shares one.
                switch (_InitType)
                {
                    case 0:
                        tDataSet=tSpecDetailOfSell.GetClassList(0,13);
                        break;
                    case 1:
                        tDataSet=tSpecDetailOfSell.GetClassList(0,12);
                        break;
                    case 2:
                        tDataSet = tSpecDetailOfSell.GetClassList(0, 5);
                        break;
                    case 3:
                        tDataSet = tSpecDetailOfSell.GetClassList(0, 5);
                        break;
                    case 4:
                        tDataSet = tSpecDetailOfSell.GetClassList(0, 5);
                        break;
                    default:
                        tDataSet = tSpecDetailOfSell.GetClassList(0, 5);
                        break;
                }
                
                this.DdlProSpec.DataSource = tDataSet.Tables[0];
                this.DdlProSpec.DataTextField = "DataValue";
                this.DdlProSpec.DataValueField = "DataID";
                this.DdlProSpec.DataBind();  
                tDataSet.Dispose();
                tSpecDetailOfSell=null;
                
                ListItem specItem = new ListItem("-选择规格-","0");
                // Value "0" means no spec filter.
                this.DdlProSpec.Items.Insert(0,specItem); //插入一个记录使其显示为请选择				
            }

            //生成商品查询结果
            if(this.ViewState["CurrentPageIndex"]==null)
                this.ViewState["CurrentPageIndex"]="1";
            // Page 1 on first load; afterwards the index saved by Pager_PageChanged.
            Pager.CurrentPageIndex=int.Parse(this.ViewState["CurrentPageIndex"].ToString());
            ListProTable(_ClassID,tbGoodsCode.Text,DdlProType.SelectedValue,DdlProSpec.SelectedValue,txGoodsName.Text);
        }

        public void Pager_PageChanged(Object src,  PageChangedEventArgs e)
		{
            // Page_Load has already bound the old page on this postback; saving the index and
            // re-querying replaces it, and later requests reopen this page.
            this.ViewState["CurrentPageIndex"]=e.NewPageIndex;
			Pager.CurrentPageIndex=e.NewPageIndex;	
			ListProTable(_ClassID,tbGoodsCode.Text,DdlProType.SelectedValue,DdlProSpec.SelectedValue,txGoodsName.Text);
		}
    }
