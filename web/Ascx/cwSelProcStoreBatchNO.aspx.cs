using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

	/// <summary>
	/// Summary description for cwSelProcStoreBatchNO.
	/// </summary>
	public partial class Ascx_cwSelProcStoreBatchNO : PageBase
	{
		private void _BindData(int pStoreHouseID,int pGoodsID)
		{
			Com.Beldador.Storage.TProduct tProduct=new Com.Beldador.Storage.TProduct(pGoodsID);
			Com.Beldador.Storage.TStoreHouse tStoreHouse=new Com.Beldador.Storage.TStoreHouse(pStoreHouseID);
			
			// 设置表头信息
			lblStoreHouse.Text=tStoreHouse.HouseFullName;
			lblGoodsName.Text=tProduct.Name;
			lblSpec.Text=tProduct.SpecName;
			// Shows the count, a non-breaking space, then the unit, e.g. "12&nbsp;box".
			lblStoreNums.Text=tProduct.StoreNums.CurStoreNums.ToString()+"&nbsp;"+tProduct.UnitName;
			
			// Lists only the stock rows for this storehouse.
			dgBatchNO.DataSource=tProduct.GetStoreNums(pStoreHouseID);
			dgBatchNO.DataBind();
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!this.IsPostBack)
			{
				btnClose.Attributes.Add("onclick","window.close();");
				// Both query values are required integers. A missing one throws
				// NullReferenceException, and non-numeric text throws FormatException.
				_BindData(int.Parse(Request.QueryString["StoreHouseID"].ToString()),
						int.Parse(Request.QueryString["GoodsID"].ToString()));
			}			
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgBatchNO.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgBatchNO_ItemDataBound);
		}
		#endregion

		private void dgBatchNO_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Clicking a row hands its first cell's text back as window.returnValue and closes the
			// dialog.
			Com.Beldador.Storage.TGlobal.DataGridBindMouseEvent(e,"javascript:window.returnValue ='"+e.Item.Cells[0].Text+"';window.close();");
		}
	}
