/*
 * Order picker popup. By default it lists approved orders (Status=1) 15 per page. It can narrow
 * them by order number and customer-name prefix, or switch to planned orders (Status=6) through
 * chkPlan. In single mode (IsSingle "0") each row's radio onclick returns
 * "OrderID|OrderNO|CustomerName|LinkMan|Mobile" and closes the window. In other modes rows get
 * checkboxes, and btnOk returns the posted IDs. The paging handler picks whichever of the three
 * queries matches the current controls.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using IXRIRA.WebComponents;
using ZDClass;


public class Aspx_SelectSale : PageBase
{
    private Database db = new Database();
    protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected IXRIRA.WebComponents.kDataGrid KDataGrid1;
    protected System.Web.UI.WebControls.TextBox txSheetNo;
    protected System.Web.UI.WebControls.TextBox txClientName;
    protected System.Web.UI.WebControls.CheckBox chkPlan;
    protected System.Web.UI.WebControls.ImageButton btnOk;
    protected System.Web.UI.WebControls.ImageButton BtnSerch;
    protected System.Web.UI.WebControls.Panel SelectPanel;
    /// <summary>
    /// Holds the IsSingle query value across postbacks: "0" means single selection.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    protected IXRIRA.WebComponents.kProcPage KProcPage1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;

    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            txTemp.Value = Request.QueryString["IsSingle"];     //判断是单选还是全选
            KProcPage1.CurrentPageIndex = 1;
            this.PageBind();
        }
    }

    #region Web form 生成代码
    override protected void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        this.btnOk.Click += new System.Web.UI.ImageClickEventHandler(this.btnOk_Click);
        this.BtnSerch.Click += new System.Web.UI.ImageClickEventHandler(this.BtnSerch_Click);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
        this.KProcPage1.PageIndexChanged += new kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);
        this.chkPlan.CheckedChanged += new System.EventHandler(this.chkPlan_CheckedChanged);
    }
    #endregion

    #region DataGrid绑定与控件类变色函数

    private void PageBind()
    {

        int pageCount = 1;
        // Only approved orders are listed, ordered and paged by OrderID.
        string strOrder = "select OrderID,OrderNO,CustomerName,LinkMan,Mobile,BuyDate,GiveDate,Status from tOrder where Status=1";  //查找已审核的数据

        this.KProcPage1.ConnDs = db.ProcPages(strOrder, "OrderID", "",
            KProcPage1.CurrentPageIndex,
            15,
            ref pageCount);
        this.KProcPage1.Pages = pageCount;
        this.KProcPage1.ControlToPaginate = "KDataGrid1";
        this.KProcPage1.BindPager();
    }

    private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        // Cell 1 holds OrderID and cell 8 holds Status, following the grid's column layout.
        string id = e.Item.Cells[1].Text;
        string stuts = e.Item.Cells[8].Text;
        if (e.Item.ItemIndex != -1 && id != "&nbsp;")
        {
            Label lblStatus = (Label)e.Item.FindControl("lblStatus");
            Label lblchoice = (Label)e.Item.FindControl("lblchoice");

            // Status codes other than 1, 4 and 6 leave the label unchanged. The queries on this
            // page return only status 1 or 6.
            switch (stuts)
            {
                case "1":
                    lblStatus.Text = "已审核";
                    lblStatus.ForeColor = System.Drawing.Color.Red;
                    break;
                case "4":
                    lblStatus.Text = "正在生产";
                    lblStatus.ForeColor = System.Drawing.Color.Blue;
                    break;
                case "6":
                    //已经计划完成
                    lblStatus.Text = "已计划";
                    lblStatus.ForeColor = System.Drawing.Color.SpringGreen;
                    break;

            }
            if (txTemp.Value == "0") //如果IsSingle为0是单选 
            {
                lblchoice.Text = "<input type='radio' name='radID' value='" + e.Item.Cells[1].Text + "' onclick='" + GetOrderID(e.Item.Cells[1].Text) + "'>";
            }
            else
            {
                // The panel is shown only in multiple-selection mode, and only once at least one
                // data row has been bound.
                SelectPanel.Visible = true;
                lblchoice.Text = "<input type='checkbox' name='chkID' value='" + e.Item.Cells[1].Text + "'>";
            }            
        }
    }
    #endregion

    #region DataGrid绑定翻页
    private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
    {
        KProcPage1.CurrentPageIndex = e.NewPageIndex;
        // The checkbox takes priority, then the search boxes, then the plain list. With chkPlan
        // checked, any search text is ignored.
        if (chkPlan.Checked)
        {
            chkPlan_CheckedChanged(sender, EventArgs.Empty);
        }
        else if (txSheetNo.Text != "" || txClientName.Text != "")
        {
            // A null e tells BtnSerch_Click to keep the page index just set.
            BtnSerch_Click(sender, null);
        }
        else
        {
            PageBind();
        }
    }
    #endregion

    #region 选中客户订单按钮
    private string GetOrderID(string OrderID)
    {
        string orderList;
        DataView dv = new DataView();
        dv.Table = db.SelectDataBase("select * from tOrder where OrderID='" + OrderID + "'").Tables[0];
        // Builds "OrderID|OrderNO|CustomerName|LinkMan|Mobile" from the first matching row, the
        // same string btnOk_Click returns.
        orderList = dv[0]["OrderID"] + "|" + dv[0]["OrderNO"] + "|" + dv[0]["CustomerName"] + "|" + dv[0]["LinkMan"] + "|" + dv[0]["Mobile"] + "";
        // JsText's \x escapes let the value sit inside the single-quoted onclick attribute.
        return "window.returnValue=\"" + JsText(orderList) + "\";window.close();";
    }
    #endregion

    #region 确定选择
    private void btnOk_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (txTemp.Value == "0") //如果IsSingle为0是单选  
        {
            if (Request.Form["radID"] == null)
            {
                Tools.ShowMessage(KPopupWin1, "提示", "请选择某个单据！", 300, 200);
                PageBind();
            }
            else
            {
                string strOrderID = Request.Form["radID"].ToString();

                DataView dv = new DataView();
                dv.Table = db.SelectDataBase("select * from tOrder where OrderID='" + SqlText(strOrderID) + "'").Tables[0];
                string orderList = dv[0]["OrderID"] + "|" + dv[0]["OrderNO"] + "|" + dv[0]["CustomerName"] + "|" + dv[0]["LinkMan"] + "|" + dv[0]["Mobile"] + "";
                this.Response.Write("<script language='javascript'>var proList='" + JsText(orderList) + "';window.returnValue=proList;window.close();</script>");
            }
        }
        else
        {
            if (Request.Form["chkID"] == null)
            {
                Tools.ShowMessage(KPopupWin1, "提示", "请选择某些单据！", 300, 200);
                PageBind();
            }
            else
            {
                string strOrderIDs = Request.Form["chkID"].ToString();
                // Checked boxes named chkID arrive joined by commas, for example "12,15", and are
                // returned as-is.
                this.Response.Write("<script language='javascript'>var proList='" + JsText(strOrderIDs) + "';window.returnValue=proList;window.close();</script>");
            }
        }
    }
    #endregion

    #region 客户订单检索
    private void BtnSerch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // A real click restarts at page 1, while a paging call passes null and keeps its page
        // index.
        if (e != null) this.KProcPage1.CurrentPageIndex = 1;
        string strWhere = "";
        if (txSheetNo.Text != "")
        {
            // The base query ends with a space, so this fragment's missing leading space still
            // yields valid SQL.
            strWhere = strWhere + "and OrderNO = '" + SqlText(txSheetNo.Text) + "'";
        }

        if (txClientName.Text != "")
        {
            // This is a prefix match: "Li" matches customers whose names begin with "Li".
            strWhere = strWhere + " and CustomerName LIKE  '" + SqlText(this.txClientName.Text) + "%'";
        }

        int pageCount = 1;
        string strOrder = "select OrderID,OrderNO,CustomerName,LinkMan,Mobile,BuyDate,GiveDate,Status from tOrder where Status=1 "+ strWhere;    //查找
        this.KProcPage1.ConnDs = db.ProcPages(strOrder, "OrderID", "",
            this.KProcPage1.CurrentPageIndex,
            15,
            ref pageCount);
        this.KProcPage1.Pages = pageCount;
        this.KProcPage1.BindPager();
    }
    #endregion
    
    #region 已计划的客户只能查看
    private void chkPlan_CheckedChanged(object sender, System.EventArgs e)
    {
        if (chkPlan.Checked == true)
        {
            int pageCount = 1;
            // Lists planned orders without the search filters and keeps the current page index
            // instead of resetting it.
            string strOrder = "select OrderID,OrderNO,CustomerName,LinkMan,Mobile,BuyDate,GiveDate,Status from tOrder where Status=6";  //查找已经计划
            this.KProcPage1.ConnDs = db.ProcPages(strOrder, "OrderID", "",
                    KProcPage1.CurrentPageIndex,
                    15,
                    ref pageCount);
            this.KProcPage1.Pages = pageCount;
            this.KProcPage1.ControlToPaginate = "KDataGrid1";
            this.KProcPage1.BindPager();
        }
        else
        {
            PageBind();
        }
    }
    #endregion

    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    private static string JsText(string value)
    {
        if (value == null) return "";
        // Backslashes are escaped first so the escapes added afterwards are not doubled. For
        // example, O'Neil becomes O\x27Neil.
        return value.Replace("\\", "\\\\").Replace("'", "\\x27").Replace("\"", "\\x22").Replace("&", "\\x26")
            .Replace("<", "\\x3c").Replace(">", "\\x3e").Replace("\r", "\\r").Replace("\n", "\\n");
    }
}
