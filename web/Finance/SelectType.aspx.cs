/*
 * Shows a picker for account-type base data: a paged grid of records with datatype 100, plus a
 * tree of account types. The search button builds a WHERE fragment and saves it in
 * ViewState["sqlWhere"]. Every later listing and record count reuses that fragment, so paging
 * postbacks keep the filter. Each row gets a radio button that returns "third cell,second cell"
 * through window.returnValue and closes the window. When a form value "id" is posted, it is kept
 * in hids and the list is narrowed to that single goodsid.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;

namespace erp.Finance
{
	/// <summary>
	/// SelectType 的摘要说明。
	/// </summary>
	public partial class SelectType : PageBase
	{
		/// <summary>
		/// Value 1 selects the script that joins every checked proID into a comma list; any other
		/// value selects the script that returns only the first checked form element.
		/// </summary>
		public int MultiSelect=1;
		/// <summary>
		/// Starts at AccountType, and the InitType setter never changes it, so InitClassType always
		/// takes the account branch.
		/// </summary>
		private int _InitType = (int)TBaseData.DataTypeName.AccountType;
		private string _ClassID;
		private string _ClassName;		
		private int _PageSize;
		private string _TreeRootName;
		private string _Url;
		public bool ShowStorePro ; 

	

		private void ddlPageList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinds the current page using the filter already saved in ViewState.
			ListProTable(_ClassID,tbGoodsCode.Text,"","",txGoodsName.Text);
		}

		private void GenJavaScript()
		{
			System.Text.StringBuilder sb=new System.Text.StringBuilder();
			if(MultiSelect==1)
			{
				sb.Append("<script language='JavaScript' >\n");
				sb.Append("function getProIDList()\n");
				sb.Append("{\n");
				sb.Append("var proList='';\n");
				sb.Append("if(document.forms[0].proID!=null)\n");
				sb.Append("{\n");
				// A single proID input has no length, so it is read directly rather than looped
				// over.
				sb.Append("if(document.forms[0].proID.length==null)\n");
				sb.Append	("{\n");
				sb.Append		("if(document.forms[0].proID.checked)\n");
				sb.Append			("proList=document.forms[0].proID.value;\n");
				sb.Append		("}\n");
				sb.Append	("else\n");
				sb.Append		("{\n");
				sb.Append			("for(var I=0;I<document.forms[0].proID.length;I++)\n");
				sb.Append		  	("{\n");
				sb.Append				("if(document.forms[0].proID[I].checked)\n");
				sb.Append				("proList=proList+document.forms[0].proID[I].value+',';\n");
				sb.Append			("}\n");
				// Drops the trailing comma, so checked values 3 and 7 give "3,7".
				sb.Append			("if(proList.length>0)\n");
				sb.Append				("proList=proList.substring(0,proList.length-1);\n");
				sb.Append		  ("}\n");
				sb.Append		  ("window.returnValue=proList;\n");
				sb.Append		  ("window.close();\n");
				sb.Append      ("}\n");
				sb.Append  ("}\n");
				sb.Append ("</script>\n");
			}
			else
			{

				sb.Append("<script language='JavaScript' >\n");
				sb.Append("function getProIDList()\n");
				sb.Append("{\n");
				sb.Append("var proList='';\n");
				// The loop walks every element in the form, not only proID inputs. When no proID
				// exists the script returns '0'.
				sb.Append("if(document.forms[0].proID!=undefined)\n");
				sb.Append("{\n");
				sb.Append("for(var i=0;i<document.forms[0].length;i++)\n");
				sb.Append("{\n");
				sb.Append("if(document.forms[0].elements[i].checked)\n");
				sb.Append("{\n");
				sb.Append("proList=document.forms[0].elements[i].value;\n");
				sb.Append("break;\n");
				sb.Append("}\n");
				sb.Append("}\n");
				sb.Append("}\n");
				sb.Append("else\n");
				sb.Append("proList='0';\n");
				sb.Append("window.returnValue=proList;\n");
				sb.Append("window.close();\n");
				sb.Append("}\n");
				sb.Append("</script>\n");
			}
			// Registered on every request so the OK button's onclick always finds getProIDList.
			Page.ClientScript.RegisterClientScriptBlock(Page.GetType(),"selectPro", sb.ToString());
		}

		private void InitClassType()
		{
			switch(_InitType)
			{
				case (int)TBaseData.DataTypeName.ShopType:
					_ClassName="产品";
					LblClass.Text = "产品类别";
					lblProCode.Text="产品编号";
					lblProInfo.Text="产品信息";
					break;
				case (int)TBaseData.DataTypeName.HalfShopType:
					_ClassName="半成品";
					LblClass.Text = "半成品类别";
					lblProCode.Text="半成品编号";
					lblProInfo.Text="半成品信息";
					break;
				case (int)TBaseData.DataTypeName.Product:
					_ClassName="产品";
					LblClass.Text = "产品类别";
					lblProCode.Text="产品编号";
					lblProInfo.Text="产品信息";
					break;
				case (int)TBaseData.DataTypeName.Part:
					_ClassName="配件";
					LblClass.Text = "配件类别";
					lblProCode.Text="配件编号";
					lblProInfo.Text="配件信息";
					break;
				case (int)TBaseData.DataTypeName.Good:
					_ClassName="易耗品";
					LblClass.Text = "易耗品类别";
					lblProCode.Text="易耗品编号";
					lblProInfo.Text="易耗品信息";
					break;
				case (int)TBaseData.DataTypeName.AccountType:
					_ClassName="帐户资料";
					LblClass.Text = "帐户类型";
					lblProCode.Text="帐户编号";
					lblProInfo.Text="帐户资料";
					break;
			}
			// Sets the page-size box to 5 whatever the type.
			TbPageSize.Text = "5";
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			// Cleared before Page_Load so the list calls start with no class.
			_ClassID = "" ;
			miOk.Attributes.Add("onclick", "getProIDList()");
			miClose.Attributes.Add("onclick", "closeWin()");
		
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

		}

		#endregion

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

        /// <summary>
        /// 选择单品
        /// </summary>
		private void ListProTable(string classID,string GoodsCode,string ProTypeID,string ProSpecID, string GoodsName)
		{   
			int i;
			string prolist;
			
			// With no pinned ID the rows are limited to records that appear in tBaseDataTree; with
			// one, only the exact goodsid is listed.
			if (hids.Value == "")
			{
                // Pages with nested TOP queries. With a page size of 10 on page 3, the inner query
                // takes up to 30 rows. The middle query keeps the 10 with the highest goodsid
                // among them, and the outer query returns those in ascending order.
                DgProList.DataSource = ZDClass.Database.dataSetQuery("select * from (select top " + TGlobal.PAGESIZE.ToString() + " * from (select top " + TGlobal.PAGESIZE * Pager.CurrentPageIndex+" dataid as goodsid,datavalue as goodsname from tbasedata where goodsid is not null and datatype=100 "+ this.ViewState["sqlWhere"] + " and goodsid in(select dataid from tbasedatatree))"
                       + " a order by goodsid desc) b  order by goodsid ");
			}
			else
			{
                DgProList.DataSource = ZDClass.Database.dataSetQuery("select * from (select top " + TGlobal.PAGESIZE.ToString() + " * from (select top " + TGlobal.PAGESIZE * Pager.CurrentPageIndex+" dataid as goodsid,datavalue as goodsname from tbasedata where goodsid is not null and datatype=100 " + this.ViewState["sqlWhere"] + " and goodsid ='" + SqlText(hids.Value) + "')"
                       + " a order by goodsid desc) b  order by goodsid ");
			}

			DgProList.DataBind();
            Pager.PageSize = TGlobal.PAGESIZE;
            // The count uses the same saved fragment, so the pager reflects the active search.
            Pager.RecordCount = int.Parse(ZDClass.Database.QueryScalar("select count(*) from tbasedata where goodsid is not null and datatype=100 and goodsid in(select dataid from tbasedatatree) " + this.ViewState["sqlWhere"]));
			for (i=0;i<DgProList.Items.Count;i++)
			{
                prolist = DgProList.Items[i].Cells[2].Text + "," + DgProList.Items[i].Cells[1].Text;
				// Replaces the first cell with a radio button. Clicking it returns the pair
				// immediately, without the OK button.
				DgProList.Items[i].Cells[0].Text = "<input type='radio' name='proID' onclick='window.returnValue=\"" 
					+ prolist + "\";window.close();' >";
			}	

			plSelectAll.Visible=false; 
		}

		protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // Starting with "and 1=1" makes the fragment always begin with "and", so it can follow
            // the fixed datatype condition. For example, code A1 gives "  and 1=1  and
            // DataID='A1'". Both fields match exactly, not by prefix.
            string swhere = "  and 1=1";

            if (tbGoodsCode.Text != "")
            {
                swhere = swhere + "  and DataID='" + SqlText(tbGoodsCode.Text) + "'";
            }

            if (txGoodsName.Text != "")
            {
                swhere = swhere + "  and DataValue='" + SqlText(this.txGoodsName.Text) +"'";
            }

            this.ViewState["sqlWhere"] = swhere;
		    // Page_Load already bound with the old filter, so this rebinds with the new one.
		    ListProTable(_ClassID,tbGoodsCode.Text,"","",txGoodsName.Text);
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			GenJavaScript();

			// A posted "id" overrides hids. Without one, hids keeps its earlier value.
			string Pid = Request.Form["id"];
			if (Pid != null && Pid !="")
			{
				hids.Value = Pid;
			}
			if (!Page.IsPostBack)
			{
				InitClassType();				
				TvproClassList.TableName = "tBaseDataTree";
				TvproClassList.ParentIDColName = "ParentDataID" ;
				TvproClassList.IDColName = "DataID" ;
                TvproClassList.NameColnm = "DataValue";
				TvproClassList.CheckBox = false;
				TvproClassList.Expanded = true;
				TvproClassList.IsCreatTree = true;
				TvproClassList.MyUrl=_Url;
				TvproClassList.RootName=_TreeRootName;
				// The tree reads tBaseDataTree and shows only account-type nodes.
				TvproClassList.Swhere= " and DataType = " + (int)TBaseData.DataTypeName.AccountType;

			}


            if (ViewState["CurrentPageIndex"] == null)
            {
                ViewState["CurrentPageIndex"] = "1";
            }
            // Restores the page saved by Pager_PageChanged_1, defaulting to page 1.
            Pager.CurrentPageIndex = int.Parse(ViewState["CurrentPageIndex"].ToString());

            ListProTable(_ClassID, tbGoodsCode.Text, "", "", txGoodsName.Text);
		}

        protected void Pager_PageChanged_1(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            ViewState["CurrentPageIndex"] = e.NewPageIndex;
            Pager.CurrentPageIndex = e.NewPageIndex;
            ListProTable(_ClassID, tbGoodsCode.Text, "", "", txGoodsName.Text);
        }

		public String ClassName
		{
			get
			{
				return _ClassName;
			}
			set
			{
				_ClassName = value;
			}
		}

		public int InitType
		{
			get
			{
				// Both accessors are fixed to AccountType, so an assigned value has no effect.
				return (int)TBaseData.DataTypeName.AccountType;
			}
			set
			{
				_InitType = (int)TBaseData.DataTypeName.AccountType;
			}
		}

		public int PageSize
		{
			get
			{
				return _PageSize;
			}
			set
			{
				_PageSize = value;
			}
		}

		public String TreeRootName
		{
			get
			{
				return _TreeRootName;
			}
			set
			{
				_TreeRootName = value;
			}
		}

		public String Url
		{
			get
			{
				// The getter always returns this page's name, while the setter feeds _Url, which
				// becomes the tree's MyUrl on first load.
				return "SelectType.aspx";
			}
			set
			{
				_Url = value;
			}
		}

        protected void tbGoodsCode_TextChanged(object sender, EventArgs e)
        {
           
        }
	}
}
