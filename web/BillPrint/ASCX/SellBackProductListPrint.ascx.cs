/*
 * Lists sales-return detail lines for printing. Page_Load calls genSQL and then MultiList on every
 * request, and that order is required. genSQL reads the query-string filters and shows the names
 * in labels. It builds a SELECT over tDetailOfSellBack joined to tSellBack and tgoods, and stores
 * the SQL text in ViewState under "BillOfSellSQL". MultiList reads that text and passes it to
 * TSellBack.DetailMultPageList with a page size large enough to return every row on one page, then
 * binds the result to dgProOfSell.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI.WebControls;
using Com.Beldador.Storage;

using System.Data.SqlClient;

public class BillPrint_ASCX_SellBackProductListPrint : UserControlBase  {
	#region 用户声明，自动生成
	protected Label lblCaption;
	protected xImageButton.MouseImage miPreview;
	protected xImageButton.MouseImage miPrintSetup;
	protected xImageButton.MouseImage miPrint;
	protected xImageButton.MouseImage miClose;
	protected Image imgLogo;
	protected Label lblTitle;
	protected Label txStartDate;
	protected Label txEndDate;
	protected Label txProName;
	protected Label txCsrName;
	protected Label txProClassName;
	protected Label txSellBackNO;
	protected DataGrid dgProOfSell;
	#endregion
	protected System.Web.Profile.DefaultProfile Profile{
			get{return (System.Web.Profile.DefaultProfile)Context.Profile;}
	}
	protected System.Web.HttpApplication ApplicationInstance{
		get{return Context.ApplicationInstance;}
	}
	#region Web 窗体设计器生成的代码
	private void InitializeComponent(){
		
		this.dgProOfSell.SelectedIndexChanged += new System.EventHandler(this.dgProOfSell_SelectedIndexChanged);
	}
    #endregion

    #region SQL 生成
    /// <summary>
    /// Returns the parsed integer re-rendered as text, or the fallback. For example, "007" gives
    /// "7", while "abc" or null gives the fallback, since int.TryParse returns false for both.
    /// </summary>
    private static string ToIntString(string value, string fallback)
    {
        int number;
        return int.TryParse(value, out number) ? number.ToString() : fallback;
    }

    private void genSQL()
    {
        // "0" means no filter for the product and class IDs, while the customer ID uses "" for no
        // filter.
        string ProID = "0";//产品
        string ProClassID = "0";//产品分类
        string CsrID = "";//客户
        StringBuilder sqlstr = new StringBuilder();

        //date
        if (Request.QueryString["StartDate"] != null && !Request.QueryString["StartDate"].ToString().Equals(DateTime.MinValue.ToShortDateString()))
        {
            // A date equal to DateTime.MinValue's short-date text under the current culture is
            // treated as no date, so the label stays empty and no date condition is added.
            txStartDate.Text = Server.HtmlEncode(Request.QueryString["StartDate"].ToString());
        }
        if (Request.QueryString["EndDate"] != null && !Request.QueryString["EndDate"].ToString().Equals(DateTime.MinValue.ToShortDateString()))
        {
            txEndDate.Text = Server.HtmlEncode(Request.QueryString["EndDate"].ToString());
        }
        //produceName
        if (Request.QueryString["ProName"] != null)
        {
            txProName.Text = Server.HtmlEncode(Request.QueryString["ProName"].ToString());
        }
        //produceClassName
        if (Request.QueryString["ProClassName"] != null)
        {
            txProClassName.Text = Server.HtmlEncode(Request.QueryString["ProClassName"].ToString());
        }
        //csrName
        if (Request.QueryString["CsrName"] != null)
        {
            txCsrName.Text = Server.HtmlEncode(Request.QueryString["CsrName"].ToString());
        }

        //produceID
        if (Request.QueryString["ProID"] != null)
        {
            // The ID is used only after ToIntString reduces it to an integer string; anything else
            // falls back to "0".
            ProID = ToIntString(Request.QueryString["ProID"].ToString(), "0");
        }
        //produceClassID
        if (Request.QueryString["ProClassID"] != null)
        {
            ProClassID = ToIntString(Request.QueryString["ProClassID"].ToString(), "0");
        }
        //csrID
        if (Request.QueryString["CsrID"] != null)
        {
            CsrID = ToIntString(Request.QueryString["CsrID"].ToString(), "");
        }
        //sellBackNo
        if (Request.QueryString["SellBackNO"] != null)
        {
            txSellBackNO.Text = Server.HtmlEncode(Request.QueryString["SellBackNO"].ToString());
        }

        // An ID is dropped when its display name is empty, so a name must arrive together with the
        // ID for that filter to apply.
        if (txProClassName.Text.Equals(""))
        {
            ProClassID = "0";
        }
        if (txProName.Text.Equals(""))
        {
            ProID = "0";
        }
        if (txCsrName.Text.Equals(""))
        {
            CsrID = "";
        }

        ///////////////// 拼SQL
        sqlstr.Append("select a.DetailID,a.ProcID,b.sellBackNo,a.unitname," +
							TGlobal.GetDBFuncFullName("fnGetParentClassStr(" + TGlobal.GetDBFuncFullName("fnGetProClassID(a.ProcID)") + ",2)") + 
							" proClassName,b.CustomerName,isnull(a.goodsCode,'')goodsCode,a.GoodsName,a.spec"+
							",c.BuyPrice,a.Price,a.CancelNums,(c.BuyPrice * a.CancelNums) as TotalBuyPrice,a.rate,a.CancelMoney,"+
                            "convert(varchar(10),a.CancelDate,120)sellBackDate,a.sellBackID,b.address"+
							" from tDetailOfSellBack a" + 
							" join tSellBack b on a.sellBackID=b.sellBackID" + 
							" join tgoods c on a.ProcID=c.goodsID" + 
							" where");
                        // Each optional condition ends with " AND", and the status condition
                        // always closes the chain, so the WHERE clause never ends on a bare AND.
                        // For example, only ProID=7 gives "where a.ProcID=7 AND b.Status=…".
                        if (!ProClassID.Equals("0"))
                        {
                            // A scalar query runs first, calling the fnGetClassStr function with
                            // the class ID and 2, and its result text is inserted as the contents
                            // of the IN (...) list.
                            sqlstr.Append(" (c.GoodsTypeID in (" + ZDClass.DBClass.QueryScalar("select " + TGlobal.GetDBFuncFullName("fnGetClassStr(" + ProClassID + ",2)")) + ")) AND");
                        }
                        if (!ProID.Equals("0"))
                        {
                            sqlstr.Append(" a.ProcID=" + ProID + " AND");
                        }
                        if (!CsrID.Equals(""))
                        {
                            sqlstr.Append(" b.CustomerID=" + CsrID + " AND");
                        }
                        if (!txSellBackNO.Text.Equals(""))
                        {
                            // The label text is HTML-decoded back to the raw value, and single
                            // quotes are doubled for the SQL string literal. The match is by
                            // prefix: "SB01" becomes like 'SB01%'.
                            sqlstr.Append(" b.SellBackNO like '" + Server.HtmlDecode(txSellBackNO.Text).Replace("'", "''") + "%' AND");
                        }
                        if (!txStartDate.Text.Equals(""))
                        {
                            // Both date bounds are inclusive and are compared against CancelDate
                            // as string literals.
                            sqlstr.Append(" a.CancelDate>='" + Server.HtmlDecode(txStartDate.Text).Replace("'", "''") + "' AND");
                        }
                        if (!txEndDate.Text.Equals(""))
                        {
                            sqlstr.Append(" a.CancelDate<='" + Server.HtmlDecode(txEndDate.Text).Replace("'", "''") + "' AND");
                        }

                        // Only return bills whose Status equals the integer value of BillStatus.审核
                        // are listed. The finished SQL is kept in ViewState for MultiList.
                        sqlstr.Append(" b.Status=" + (int)BillStatus.审核 + " ");

                        //保存SQL
                        this.ViewState["BillOfSellSQL"] = sqlstr.ToString();
    }
    #endregion

	#region 分页
	/// <summary>
	/// Binds nothing when ViewState holds no SQL, which happens only if genSQL has not run first.
	/// </summary>
	private void MultiList()
	{
        int recorderCount = 0;
        int pagecount = 0;
        if (this.ViewState["BillOfSellSQL"] != null)
        {
            //fill the dataview

            TSellBack sellBack = new TSellBack();
            
            // Page index 0 with a page size of 10000000 puts all matching rows on a single page.
            DataSet PageDS = sellBack.DetailMultPageList(this.ViewState["BillOfSellSQL"].ToString(),
            0, 10000000, ref recorderCount, ref pagecount);

            dgProOfSell.DataSource = PageDS;
            dgProOfSell.DataBind();
        }
	}
	#endregion

	#region 事件应用

	private void dgProOfSell_SelectedIndexChanged(object sender, System.EventArgs e)
	{
	
	}

	#endregion


	protected override void OnInit(EventArgs e)
	{
		//
		// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
		//
		InitializeComponent();
		
        base.OnInit(e);
		imgLogo.ImageUrl="../../images/" + TGlobal.C_Report_Logo;
		// "return false" cancels the browser's default click action after each script runs.
		miPreview.Attributes.Add("onclick","printview();return false;");
		miPrintSetup.Attributes.Add("onclick","printsetup();return false;");
		miPrint.Attributes.Add("onclick","print();return false;");
		miClose.Attributes.Add("onclick","window.close();return false;");
	}


	/// <summary>
	/// genSQL must run first because MultiList reads the SQL that genSQL writes to ViewState. Both
	/// run on every request, so a postback rebuilds the query from the query string.
	/// </summary>
	private void Page_Load(object sender, System.EventArgs e)
	{
        genSQL();
		MultiList();
	}
}
