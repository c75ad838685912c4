/*
 * Shows, page by page, the receivable totals per customer: due, received and outstanding sums over
 * status-1 sell bills of customers whose DelFlag is 1, with grand totals above the grid. The
 * search filter is kept in ViewState and the page number in ViewState["Page"]. Clicking a row
 * opens CustSellList in a modal window, then sets R to "OK" and resubmits; Page_Load sees this and
 * rebinds at the saved page. Access requires the "Q" right.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Security.Cryptography;

using Com.Beldador.Storage;
using ZDClass;

using System.Data.SqlClient;
using Wuqi.Webdiyer;


public class Finance_custaccept : PageBase
{
    #region 定义变量

    /// <summary>
    /// Rebuilt on each request; ViewState["WhereStr"] is what keeps the filter across postbacks.
    /// </summary>
    string WhereStr;

    #endregion


    #region 事件

    /// <summary>
    /// Only data rows (item and alternating item) get the click script, which passes that row's
    /// data key as the ID.
    /// </summary>
    private void dgSell_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item ||
            e.Item.ItemType == ListItemType.AlternatingItem)
        {
            TGlobal.DataGridBindMouseEvent(e,"javascript:fnOpenModWinM1('../Finance/CustSellList.aspx?ID=" + dgSell.DataKeys[e.Item.ItemIndex].ToString() + "','');document.all.R.value='OK';document.forms[0].submit();");
        }
    }
    #endregion

    #region Web 窗体设计器生成的代码
    protected override void OnInit(EventArgs e)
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
        this.imbSearch.Click += new System.Web.UI.ImageClickEventHandler(this.imbSearch_Click);
        this.dgSell.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgSell_ItemDataBound);

    }
    #endregion

    private void getALLPAYMoney()
    {
        // The grand totals cover every status-1 sell bill, whatever the search. The outstanding
        // figure is taken from the two sums after rounding to numeric(9,2).
        DataSet dsNo = ZDClass.Database.dataSetQuery("select convert(numeric(9,2),sum(countallmoney)) allmoney,"
            + "convert(numeric(9,2),sum(PayMoney)) PayMoney,"
            + "(convert(numeric(9,2),sum(countallmoney))-convert(numeric(9,2),sum(PayMoney))) NoPayMoney "
            + "from tbillofsell where  status=1 ");
        lblAllMoney.Text = dsNo.Tables[0].Rows[0]["allmoney"].ToString()+"元";
        lblPayMoney.Text = dsNo.Tables[0].Rows[0]["PayMoney"].ToString() + "元";
        NoPayMoney.Text = dsNo.Tables[0].Rows[0]["NoPayMoney"].ToString() + "元";
    }
    private void Page_Load(object sender, System.EventArgs e)
    {

        if (!IsPostBack)
        {
            //关闭按钮
            btnClose.Attributes.Add("onclick", "window.close();");
            //生成Where条件
            WhereMethod();
            //权限控制
            ISPower();
            PriceBind();
            getALLPAYMoney();
        }
        // R is "OK" after a row's modal closes and the form is resubmitted. The grid is rebound at
        // the saved page so changes made in the modal show up.
        if (R.Text == "OK")
        {
            R.Text = "";
            if (ViewState["Page"] != null)
            {
                anpGet.CurrentPageIndex = Convert.ToInt32(ViewState["Page"]);
            }
            PriceBind();
        }
    }

    /// <summary>
    /// 分页变更
    /// </summary>
    /// <param name="src"></param>
    /// <param name="e"></param>
    protected void Pager_PageChanged_1(object src, PageChangedEventArgs e)
    {
        // The page is saved in ViewState so the rebind after a modal returns to the same page.
        ViewState["Page"] = e.NewPageIndex;
        anpGet.CurrentPageIndex = e.NewPageIndex;
        //绑定
        PriceBind();
    }    


    #region DataBind
    //价格
    private void PriceBind()
    {
        // WhereMethod or imbSearch_Click must have stored the filter first; on the first load
        // Page_Load calls WhereMethod before this.
        WhereStr = ViewState["WhereStr"].ToString();
        anpGet.PageSize = TGlobal.PAGESIZE;
        anpGet.RecordCount = int.Parse(ZDClass.Database.QueryScalar("select count(*) from  (select tc.customerid from (select customerid,sum(countAllMoney) countAllMoney,sum(PayMoney) PayMoney,(sum(countAllMoney)-sum(PayMoney)) as NoPayMoney from tbillofsell where  status=1  group by customerid) sell,tcustomer tc where tc.customerid=sell.customerid and tc.DelFlag=1 " + WhereStr + " ) a"));
        // Size of the last page. With PAGESIZE 10 and 23 records, page 3 gives min(10, 23 - 20) =
        // 3. A page beyond the end gives 0.
        int topSize = Math.Max(0, Math.Min(TGlobal.PAGESIZE, anpGet.RecordCount - (anpGet.CurrentPageIndex - 1) * TGlobal.PAGESIZE));
        // Paging by nested TOP queries: take the first page*size customers in ascending customerid
        // order, keep the last topSize of them by sorting descending, then restore ascending
        // order. Page 3 of 23 thus shows records 21 to 23.
        string strSql = "select * from (select top " + topSize + " * from (select top " + anpGet.CurrentPageIndex * TGlobal.PAGESIZE + " tc.custno,tc.fullname,tc.ShortName,sell.* "
            + "from (select customerid,sum(countAllMoney) countAllMoney,sum(PayMoney) PayMoney,(sum(countAllMoney)-sum(PayMoney)) as NoPayMoney from tbillofsell where  status=1  group by customerid) sell,tcustomer tc "
            + "where tc.customerid=sell.customerid and tc.DelFlag=1 " + WhereStr + " order by tc.customerid) tc order by tc.customerid desc) tc order by customerid"; 
        TCustomer TCust = new TCustomer();
        DataSet ds = ZDClass.Database.dataSetQuery(strSql);
        dgSell.DataSource = ds;
        dgSell.DataBind();

        anpGet.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", anpGet.CurrentPageIndex, anpGet.PageCount, anpGet.RecordCount, anpGet.PageSize);

    }

    /// <summary>
    /// 生成where条件
    /// </summary>
    /// <returns></returns>
    private void WhereMethod()
    {
        // Resets the filter to nothing in both the field and ViewState, so every listed customer
        // matches.
        WhereStr = "";
        ViewState["WhereStr"] = WhereStr;
    }

    //搜索按钮
    private void imbSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        //生成where条件
        WhereMethod();
        if (tbCustCoding.Text.Trim() != "")
        {
            // The customer code must match exactly, while the name filter below matches any
            // substring; single quotes are doubled.
            WhereStr = WhereStr + " and CustNO='" + tbCustCoding.Text.Trim().Replace("'","''") + "'";
        }
        if (tbCustName.Text.Trim() != "")
        {
            WhereStr = WhereStr + " and fullName like '%" + tbCustName.Text.Trim().Replace("'", "''") + "%'";
        }
        ViewState["WhereStr"] = WhereStr;
        // A new search always starts again at page 1.
        ViewState["Page"] = 1;
        anpGet.CurrentPageIndex = 1;

        //绑定
        PriceBind();
    }

    #endregion


    /// <summary>
    /// Stops the page without the "Q" right: a visitor with no EmpID in the session is redirected
    /// to the error page, and anyone else gets an alert, the window closes and the response ends.
    /// </summary>
    private void ISPower()
    {

        if (!TGlobal.HaveRight(this.Page, 18001, "Q", ""))
        {
            if (Session["EmpID"] == null)
            {
                Response.Redirect(TGlobal.C_Error_Page);
            }
            else
            {
                Response.Write("<script language=javascript>alert('对不起！你没有权限...');window.close();</script>");
                Response.End();
            }
        }
    }

    /// <summary>
    /// Returns the outstanding amount as text, never below zero. An empty All gives "0" and an
    /// empty Pay counts as 0. For example ("100", "") gives "100", and ("100", "130") gives "0".
    /// </summary>
    public string NoPay(string All, string Pay)
    {
        if (All == "")
        {
            return "0";
        }
        if (Pay == "")
        {
            Pay = "0";
        }
        double MAll;
        double MPay;
        double MNo;
        MAll = Convert.ToDouble(All);
        MPay = Convert.ToDouble(Pay);
        MNo = MAll - MPay;

        if (MNo < 0)
        {
            return "0";
        }
        else
        {
            return MNo.ToString();
        }
    }
    
    protected System.Web.UI.WebControls.TextBox PG;
    protected System.Web.UI.WebControls.TextBox R;
    protected xImageButton.MouseImage btnClose;
    protected System.Web.UI.WebControls.TextBox tbCustCoding;
    protected System.Web.UI.WebControls.TextBox tbCustName;
    protected System.Web.UI.WebControls.ImageButton imbSearch;
    protected System.Web.UI.WebControls.DataGrid dgSell;
    /// <summary>
    /// 分页控件
    /// </summary>
    protected Wuqi.Webdiyer.AspNetPager anpGet;
    protected System.Web.UI.WebControls.Label lblAllMoney;
    protected System.Web.UI.WebControls.Label lblPayMoney;
    protected System.Web.UI.WebControls.Label NoPayMoney;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
}
