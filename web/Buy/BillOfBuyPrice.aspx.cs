/*
 * Lists customer product prices joined with goods details in a kDataGrid, with an optional filter
 * on an exact goods code. First load binds with no filter; the search button builds an " and ..."
 * clause and rebinds through PageBind. Each data row gets a client click handler that copies its
 * second cell into the hidden inputTemp field.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data .SqlClient ;
using IXRIRA.WebComponents;

public partial class Buy_BillOfBuyPrice : PageBase
{
    ZDClass.Database db = new ZDClass.Database();
    /// <summary>
    /// Static, so one value is shared by every request and page instance; each PageBind call
    /// overwrites it.
    /// </summary>
    public static DataSet Dsprice;

    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        tbSerch.Click += new System.Web.UI.ImageClickEventHandler(tbSerch_Click);
        KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(KDataGrid1_ItemDataBound);
    }

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            PageBind("");
        }
    }

    private void PageBind(string WhereStr)
    {
        // WhereStr is appended after "C.Type=0", so it must be empty or start with " and". Because
        // C.Type is tested in the where clause, prices with no matching customer drop out despite
        // the left join.
        KDataGrid1.ConnDs = db.SelectDataBase(@"select A.PriceID,A.GoodsID,B.GoodsCode,B.GoodsName,B.Model,B.Spec,B.UnitName,A.Price,C.ShortName
from tCustomerProductPrice A 
inner join tGoods B on B.GoodsID=A.GoodsID 
left join tCustomer C on C.CustomerID = A.CustomerID 
where C.Type=0 " + WhereStr);
        Dsprice = KDataGrid1.ConnDs;
        KDataGrid1.BindGrid();
    }
    private void tbSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string StrWhere = "";
        if (txGoodsCode.Text != "")
        {
            // Single quotes are doubled so the code sits inside a SQL string literal; an empty
            // text box leaves the list unfiltered.
            StrWhere += " and B.GoodsCode='" + txGoodsCode.Text.Replace("'", "''") + "'";
        }
        PageBind(StrWhere);
    }
    private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        // Rows whose first cell shows KDataGrid1.HideText get no click handler.
        if (e.Item.Cells[0].Text != KDataGrid1.HideText)
        {
            string tbvalue = e.Item.Cells[1].Text;
            // The cell text is written into the script without quotes, so the browser evaluates it
            // as a JavaScript expression.
            e.Item.Attributes.Add("onClick", "document.all.inputTemp.value=" + tbvalue + ";OnGridFoucsClick(this);");
        }
    }
}
