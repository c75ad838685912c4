/*
 * Runs a popup that lists expense items from tbasedata and returns the picked ID to the opener
 * through window.returnValue. Every request registers the picker script and rebinds the list from
 * the stored page index, the name filter and any posted "id". The tree control is set up only on
 * the first load. Pager changes keep the page index in ViewState.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;

namespace erp.Finance
{
	public partial class SelectExes : PageBase
	{
		/// <summary>
		/// Set to "" in OnInit and passed to ListProTable on every bind.
		/// </summary>
		private string _ClassID;
		private string _ClassName;
		private int _PageSize;
		private string _TreeRootName;
		private string _Url;
        /// <summary>
        /// Chooses which getProIDList script is emitted; 1 selects the version that joins all
        /// checked proID values.
        /// </summary>
        public int MultiSelect = 1;
        public bool ShowStorePro = false;
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			_ClassID = "";
			// getProIDList is the function in the script block that Page_Load registers under the
			// key "selectPro".
			this.miOk.Attributes.Add("onclick", "getProIDList()");
			this.miClose.Attributes.Add("onclick", "closeWin()");
		
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.Pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.Pager_PageChanged);

        }
		#endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
            GenJavaScript() ;
			if (!IsPostBack)
			{		

				InitClassType();		

				TvproClassList.TableName = "tBaseDataTree";
				TvproClassList.ParentIDColName = "ParentDataID";
				TvproClassList.IDColName = "DataID";
				TvproClassList.NameColnm= "DataValue";
				TvproClassList.CheckBox= false;
				TvproClassList.Expanded = true;
				TvproClassList.IsCreatTree = true;
				TvproClassList.MyUrl = _Url;
				TvproClassList.RootName = _TreeRootName;
                // This limits the tree to base-data nodes of DataType 5.
                TvproClassList.Swhere = " and DataType = " + 5;
            }
            // The index is stored as a string here and as an int by Pager_PageChanged; ToString
            // below reads both.
            if (this.ViewState["CurrentPageIndex"] == null)
            {
                this.ViewState["CurrentPageIndex"] = "1";
            }
            this.Pager.CurrentPageIndex = int.Parse(this.ViewState["CurrentPageIndex"].ToString());
            // The list rebinds on every request, including before a pager event, whose handler
            // then binds again with the new page.
            ListProTable(_ClassID, tbGoodsCode.Text, "","",txGoodsName.Text);

		}


        private void GenJavaScript()
        {
            StringBuilder stb = new StringBuilder();
            // When only one proID exists, its length is null and that single value is used.
            // Otherwise checked values are joined, for example 3 and 7 give "3,7".
            if (MultiSelect == 1)
            {
                stb.Append("<script language='JavaScript' >\n");
                stb.Append("function getProIDList()\n");
                stb.Append("{\n");
                stb.Append("var proList='';\n");
                stb.Append("if(document.forms[0].proID!=null)\n");
                stb.Append("{\n");
                stb.Append("if(document.forms[0].proID.length==null)\n");
                stb.Append("{\n");
                stb.Append("if(document.forms[0].proID.checked)\n");
                stb.Append("proList=document.forms[0].proID.value;\n");
                stb.Append("}\n");
                stb.Append("else\n");
                stb.Append("{\n");
                stb.Append("for(var I=0;I<document.forms[0].proID.length;I++)\n");
                stb.Append("{\n");
                stb.Append("if(document.forms[0].proID[I].checked)\n");
                stb.Append("proList=proList+document.forms[0].proID[I].value+',';\n");
                stb.Append("}\n");
                stb.Append("if(proList.length>0)\n");
                stb.Append("proList=proList.substring(0,proList.length-1);\n");
                stb.Append("}\n");
                stb.Append("window.returnValue=proList;\n");
                stb.Append("window.close();\n");
                stb.Append("}\n");
                stb.Append("}\n");
                stb.Append("</script>\n");
            }
            else
            {
                stb.Append("<script language='JavaScript' >\n");
                stb.Append("function getProIDList()\n");
                stb.Append("{\n");
                stb.Append("var proList='';\n");
                stb.Append("if(document.forms[0].proID!=undefined)\n");
                stb.Append("{\n");
                // In the single-select script the first checked element anywhere in the form wins;
                // with no proID at all the result is '0'.
                stb.Append("for(var i=0;i<document.forms[0].length;i++)\n");
                stb.Append("{\n");
                stb.Append("if(document.forms[0].elements[i].checked)\n");
                stb.Append("{\n");
                stb.Append("proList=document.forms[0].elements[i].value;\n");
                stb.Append("break;\n");
                stb.Append("}\n");
                stb.Append("}\n");
                stb.Append("}\n");
                stb.Append("else\n");
                stb.Append("proList='0';\n");
                stb.Append("window.returnValue=proList;\n");
                stb.Append("window.close();\n");
                stb.Append("}\n");

                stb.Append("</script>\n");
            }
            // Registering under the fixed key "selectPro" makes repeated calls in one request emit
            // the script only once.
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "selectPro", stb.ToString());
        }

		private void InitClassType()
		{
            _ClassName = "费用资料" ;
            LblClass.Text = "费用类型" ;
            lblProInfo.Text = "费用资料";            
            // The box shows 5, but the queries page by TGlobal.PAGESIZE.
            TbPageSize.Text = "5";
        }


		/// <summary>
		/// 根据查询条件，从数据库获取商品数据
		/// </summary>
		private void ListProTable( string classID, string GoodsCode,string ProTypeID, string ProSpecID, string GoodsName) 
		{
            // A posted id narrows the list to that one goodsid; a non-numeric value throws at
            // Convert.ToInt32.
            string id = Request.Form["id"];
            string sqlWhere = "and  1=1 ";
            if (txGoodsName.Text!="")
            {
                sqlWhere +="and datavalue like '%"+txGoodsName.Text.Replace("'","''")+"%' ";
            }
            if (id == null || id == "")
            {
                // The nested TOP pages the list. The inner query takes PAGESIZE×page rows, the
                // middle keeps the PAGESIZE highest goodsid, and the outer re-sorts them
                // ascending. Example: size 10 on page 3 takes 30 rows and shows their top 10. With
                // only 25 matches, the top 10 of those 25 are shown.
                DgProList.DataSource = ZDClass.Database.dataSetQuery("select * from (select top "+Com.Beldador.Storage.TGlobal.PAGESIZE.ToString() +" * from (select top "+Com.Beldador.Storage.TGlobal.PAGESIZE*Pager.CurrentPageIndex +" dataid as goodsid,datavalue as goodsname from tbasedata where goodsid is not null and datatype=101 "+sqlWhere +" and goodsid in(select dataid from tbasedatatree)) a order by goodsid desc) b  order by goodsid ");
            }
            else
            {
                DgProList.DataSource = ZDClass.Database.dataSetQuery("select * from (select top " + Com.Beldador.Storage.TGlobal.PAGESIZE.ToString() + " * from (select top " + Com.Beldador.Storage.TGlobal.PAGESIZE * Pager.CurrentPageIndex + " dataid as goodsid,datavalue as goodsname from tbasedata where goodsid is not null and datatype=101 " + sqlWhere + " and goodsid =" + Convert.ToInt32(id) + ") a order by goodsid desc) b  order by goodsid ");
            }
            DgProList.DataBind();
            Pager.PageSize = Com.Beldador.Storage.TGlobal.PAGESIZE;
            // The count ignores the posted id, so the pager still counts every filtered match.
            Pager.RecordCount = int.Parse(ZDClass.Database.QueryScalar("select count(*) from tbasedata where goodsid is not null and datatype=101 and goodsid in(select dataid from tbasedatatree) "+sqlWhere));

            // Cell 1 holds the goodsid text. Cell 0 becomes a radio button that returns that ID
            // and closes the window on click.
            for (int I = 0; I < DgProList.Items.Count; I++)
            {
                string goodsid = DgProList.Items[I].Cells[1].Text;
                DgProList.Items[I].Cells[0].Text = "<input type='radio' name='proID' onclick='window.returnValue=\"" + goodsid + "\";window.close();' >";
            }
            plSelectAll.Visible = true;
        }


        private void Pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // Stored so the next Page_Load restores this page before binding.
            this.ViewState["CurrentPageIndex"] = e.NewPageIndex;
            this.Pager.CurrentPageIndex = e.NewPageIndex;
            ListProTable(_ClassID, tbGoodsCode.Text, "","",txGoodsName.Text);
        }

		private void ddlPageList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            ListProTable(_ClassID, tbGoodsCode.Text, "","",txGoodsName.Text);
		}

		public string ClassName
		{
			get{return _ClassName;}
			set{_ClassName= value;}
		}
			
		public int PageSize
		{
			get{return _PageSize;}
			set{_PageSize = value;}
		}

		public string TreeRootName
		{
			get{return _TreeRootName;}
			set{_TreeRootName= value;}
		}
		

		/// <summary>
		/// The getter always returns the fixed page name, and the setter ignores its value and
		/// stores the same name.
		/// </summary>
		public string Url
		{
			get{return "SelectExes.aspx";}
			set{_Url = "SelectExes.aspx";}
		}
		


		private void tbGoodsCode_TextChanged(object sender, System.EventArgs e)
		{
		}
	}
}
