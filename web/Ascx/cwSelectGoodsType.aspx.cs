/*
 * Pop-up that shows a goods-category tree for one goods type and returns a chosen category to its
 * opener. On first load, if pID and pName are both present it returns "pID,pName" at once;
 * otherwise it sets the title and builds the tree.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

	/// <summary>
	/// Summary description for cwSelectGoodsType.
	/// </summary>
	public partial class Ascx_cwSelectGoodsType : PageBase
	{
		/// <summary>
		/// Used when the query string gives no GoodsType.
		/// </summary>
		private int _GoodsType = 2;
		public int GoodsType
		{
			get{return _GoodsType;}
			set{_GoodsType = value;}
		}

		private void _InitTree()
		{
			tvGoodsType.TableName="tBaseDataTree";
			tvGoodsType.ParentIDColName="ParentDataID";
			tvGoodsType.IDColName="DataID";
			tvGoodsType.NameColnm="DataValue";
			tvGoodsType.CheckBox=false;
			tvGoodsType.Expanded=true;	
			tvGoodsType.IsParent=true;
			tvGoodsType.MyUrl = "../Ascx/cwSelectStoreroom.aspx";
			tvGoodsType.IsCreatTree=true;	
			// Shows only categories whose DataType matches the goods type.
			tvGoodsType.Swhere=" and DataType = " + _GoodsType.ToString();
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if (!this.IsPostBack)
			{
				btnClose.Attributes.Add("OnClick","self.close();");

				// Params covers both query string and form values.
				if (Request.Params["pID"]!=null && Request.Params["pName"]!=null)	//如果用户已经选择了一个商品类别
				{
					string sReplace = Request.Params["pID"] + "," + Request.Params["pName"];
					// Example: pID 7 and pName Bolts return "7,Bolts"; the text is escaped for the
					// single-quoted script literal.
					Response.Write("<script language=javascript>var proList='"+HttpUtility.JavaScriptStringEncode(sReplace)+"';window.returnValue=proList;window.close();</script>");
					return;
				}

				if(Request.QueryString["GoodsType"] != null)
				{
					// A non-numeric GoodsType makes int.Parse throw.
					_GoodsType = int.Parse(Request.QueryString["GoodsType"].ToString());

					lblTitle.Text = Com.Beldador.Storage.TGlobal.GoodsTypeName(_GoodsType);
				}
				_InitTree();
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
		}
		#endregion
	}
