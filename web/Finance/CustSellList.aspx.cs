/*
 * Lists a customer's unsettled sales bills and records a settlement for them. On first load the
 * customer ID comes from the query string. WhereStrBind then builds an SQL filter from the latest
 * settlement's end time and the chosen end date and stores it in ViewState. LoadListBind, paging
 * and search all reread that stored filter, so WhereStrBind must run before LoadListBind. Settling
 * sums bills and payments over the same window, inserts a tEndSell row, rebinds the grids and
 * stamps the payment rows with the new settlement ID.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Com.Beldador.Storage;

using ZDClass;

public partial class Finance_CustSellList : PageBase
{
    #region 变量
    /// <summary>
    /// Holds only the " and ..." clauses appended after "WHERE Status=1". The field is lost between
    /// requests, so ViewState["WhereStr"] carries it across postbacks.
    /// </summary>
    string WhereStr="";
    #endregion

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
    ///		设计器支持所需的方法 - 不要使用代码编辑器修改
    ///		此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {    
        this.imbSearch.Click += new System.Web.UI.ImageClickEventHandler(this.imbSearch_Click);
        this.anpGet.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.anpGet_PageChanged);
        this.btnTotalEnd.Click += new System.EventHandler(this.btnTotalEnd_Click);
        this.dgEndList.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgEndList_ItemCommand);
        this.dgEndList.SelectedIndexChanged += new System.EventHandler(this.dgEndList_SelectedIndexChanged);
    }
    #endregion

    protected void Page_Load(object sender, System.EventArgs e)
    {
        if(!IsPostBack)
        {
            // Returning false from the client confirm cancels the postback, so no settlement is
            // written.
            btnTotalEnd.Attributes.Add("onclick","return confirm('确定要结算吗?')");
            // The order matters: tbID must be set before the filter reads it, and the filter must
            // be in ViewState before LoadListBind reads it.
            LoadDataBind();
            WhereStrBind();
            LoadListBind();
            EndList();
        }
        // This runs on postbacks too, rebinding the payment list with R.Text parsed as a
        // settlement ID; a non-numeric value makes Convert.ToInt32 throw.
        if (R.Text != "")
            PayListBind(Convert.ToInt32(R.Text));
    }

    #region 装载数据
    private void LoadDataBind()
    {
        this.btnClose.Attributes.Add("onclick", "window.close();");
        // With no ID parameter the page falls back to customer 1; a non-numeric ID throws at the
        // conversion below.
        tbID.Text="1";
        if(Request.QueryString["ID"]!=null)
            tbID.Text=Request.QueryString["ID"].ToString();
        TCustomer tc=new TCustomer(Convert.ToInt32(tbID.Text));
        tbCustName.Text=tc.FullName;
    }

    private void WhereStrBind()
    {
        // Converting to int keeps only a number in the SQL text.
        WhereStr=" and CustomerID="+Convert.ToInt32(tbID.Text);
        TCompBase teSe=new TCompBase("tEndSell","EsID");
        DataSet ds=teSe.GetEndSellList(Convert.ToInt32(tbID.Text));
        string endtime="";
        // The first row of GetEndSellList is taken as the latest settlement, and its EndTime
        // becomes the exclusive start of the bill window.
        if(ds.Tables[0].Rows.Count>0)
            endtime=ds.Tables[0].Rows[0]["EndTime"].ToString();
        if(endtime!="")
        {
            // The start picker only shows the window start; the filter uses endtime directly.
            dpStartDate.Date=DateTime.Parse(endtime);
            WhereStr+=" and MakeBillDate>'"+endtime+"' and MakeBillDate<='"+dpEndDate.Date.ToString("yyyy-MM-dd")+"'";
        }
        else
            WhereStr+=" and MakeBillDate<='"+dpEndDate.Date.ToString("yyyy-MM-dd")+"'";
        ViewState["WhereStr"]=WhereStr;
    }

    private void LoadListBind()
    {
        int icount=0;
        int pcount=1;
        string sql="SELECT * FROM tBillOfSell  WHERE Status=1";
        // Reading from ViewState lets paging postbacks reuse the last search filter; this throws
        // if no filter was stored yet.
        WhereStr=ViewState["WhereStr"].ToString();
        sql+=WhereStr;
        TBillOfSell billMode=new TBillOfSell();
        this.anpGet.PageSize=TGlobal.PAGESIZE;
        // MultPageList reports the total row count and page count back through the ref arguments.
        DataSet dataSet=billMode.MultPageList(sql,this.anpGet.CurrentPageIndex,anpGet.PageSize,ref icount, ref pcount);
        this.dgSell.DataSource=dataSet;
        this.dgSell.DataBind();
        this.anpGet.RecordCount=icount;
        // With no bills in the window there is nothing to settle, so the settle button is hidden.
        if(icount==0)
            btnTotalEnd.Visible=false;
    }
    #endregion

    #region 方法
    private void anpGet_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        anpGet.CurrentPageIndex=e.NewPageIndex;
        LoadListBind();
    }

    #endregion

    private void imbSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Rebuilding the base filter first stops repeated searches from stacking BillNO clauses.
        WhereStrBind();
        if(tbGetCoding.Text.Trim()!="")
        {
            // Doubling single quotes keeps the typed code inside the LIKE string literal.
            WhereStr+=" and BillNO like '%"+tbGetCoding.Text.Replace("'","''")+"%'";
        }
        ViewState["WhereStr"]=WhereStr;
        // Search returns to page 1 because the result count may shrink.
        anpGet.CurrentPageIndex=1;
        LoadListBind();
    }
    private void btnTotalEnd_Click(object sender, System.EventArgs e)
    {
        TCompBase tEnd=new TCompBase("tEndSell","EsID");
        DataSet dsEnd=tEnd.GetEndSellList(Convert.ToInt32(tbID.Text));
        int CustomerID=Convert.ToInt32(tbID.Text);
        double EndMoney=0;
        double WriteMoney=0;
        double PayMoney=0;
        double PayMoneyEnd=0;
        string AgoTime="";
        // The previous settlement's EndMoney is the opening balance and its EndTime is the window
        // start; with none, they stay 0 and "".
        if(dsEnd.Tables[0].Rows.Count>0)
        {
            EndMoney=Convert.ToDouble(dsEnd.Tables[0].Rows[0]["EndMoney"]);
            AgoTime=dsEnd.Tables[0].Rows[0]["EndTime"].ToString();
        }
        // WriteMoney is the total of active bills in the same window the list shows.
        string sqlAdd="select isnull(sum(CountAllMoney),0) as Total from tBillOfSell where Status=1 and MakeBillDate<='"+dpEndDate.Date.ToString("yyyy-MM-dd")+"' and CustomerID="+CustomerID;
        if(AgoTime!="")
            sqlAdd="select isnull(sum(CountAllMoney),0) as Total from tBillOfSell where Status=1 and MakeBillDate>'"+AgoTime+"' and MakeBillDate<='"+dpEndDate.Date.ToString("yyyy-MM-dd")+"' and CustomerID="+CustomerID;
        DataSet dsTo=DBClass.dataSetQuery(sqlAdd);
        if(dsTo.Tables[0].Rows.Count>0)
        {
            WriteMoney=Convert.ToDouble(dsTo.Tables[0].Rows[0]["Total"]);
        }

        // Type 0 payments (PayMoney) reduce the closing balance, while types 1–4 (PayMoneyEnd)
        // reduce FrontMoney and are later stamped with the settlement ID.
        string minPay="select isnull(sum(PayMoney),0) as PayMoney from tSellPay where Type=0 and Status=1 and CustomerID="+CustomerID;
        string payStr="select isnull(sum(PayMoney),0) as PayMoney from tSellPay where Type in(1,2,3,4) and Status=1 and CustomerID="+CustomerID;
        if(AgoTime!="")
        {
            minPay+=" and WriteTime>'"+AgoTime+"' and WriteTime<='"+dpEndDate.Date.ToString("yyyy-MM-dd")+"'";
            payStr+=" and WriteTime>'"+AgoTime+"' and WriteTime<='"+dpEndDate.Date.ToString("yyyy-MM-dd")+"'";
        }
        else
        {
            minPay+=" and WriteTime<='"+dpEndDate.Date.ToString("yyyy-MM-dd")+"'";
            payStr+=" and WriteTime<='"+dpEndDate.Date.ToString("yyyy-MM-dd")+"'";
        }
        DataSet dsPay=DBClass.dataSetQuery(minPay);
        if(dsPay.Tables[0].Rows.Count>0)
        {
            PayMoney=Convert.ToDouble(dsPay.Tables[0].Rows[0]["PayMoney"]);
        }
        DataSet dsPayEnd=DBClass.dataSetQuery(payStr);
        if(dsPayEnd.Tables[0].Rows.Count>0)
        {
            PayMoneyEnd=Convert.ToDouble(dsPayEnd.Tables[0].Rows[0]["PayMoney"]);
        }


        string FieldNameText="EsNO,WriteTime,CustomerID,StartMoney,FrontMoney,FrontHaveMoney,FrontPayMoney,EndMoney,EndTime";
        string FieldValueText="'{0}','{1}',{2},{3},{4},{5},{6},{7},'{8}'";
        // Example: opening 100, bills 500, type 0 payments 300 and type 1–4 payments 50 give
        // StartMoney 100, FrontMoney 450, FrontHaveMoney 600, FrontPayMoney 300 and EndMoney 300.
        object[] paramObj={
                              "ES-"+DateTime.Now.ToString("yyyyMMdd"),
                              DateTime.Now.ToString("yyyy-MM-dd"),
                              CustomerID,
                              EndMoney,
                              WriteMoney-PayMoneyEnd,
                              EndMoney+WriteMoney,
                              PayMoney,
                              EndMoney+WriteMoney-PayMoney,
                              dpEndDate.Date.ToString("yyyy-MM-dd")
                          };
        FieldValueText=String.Format(FieldValueText,paramObj);
        int ReportID=tEnd.Insert(FieldNameText,FieldValueText);
        // An Insert result of -1 is treated as failure; any other value is used as the new EsID.
        if(ReportID==-1)
        {
            Response.Write("<script langauge=javascript>alert('结算失败！');</script>");
            return;
        }
        else
        {
            // After the insert, the new EndTime equals the end date, so the rebuilt window "> end
            // and <= end" is empty and the settle button hides.
            WhereStrBind();
            LoadListBind();
            EndList();
            // The AgoTime captured before the insert is passed in, so the stamped payments fall in
            // the window that was just summed.
            UpdateSellPay(ReportID,AgoTime);
            Response.Write("<script langauge=javascript>alert('结算成功！');</script>");
        }
    }

    /// <summary>
    /// Grid markup can call this to label payment types 1–4 as coloured HTML; type 0 and any other
    /// value give an empty string.
    /// </summary>
    public string PayType(int Type)
    {
        switch (Type)
        {
            case 1:
                return "<font color=#006633>退款</font>";
            case 2:
                return "<font color=#006633>返点</font>";
            case 3:
                return "<font color=#006633>调整项目</font>";
            case 4:
                return "<font color=#006633>维护费用</font>";
            default:
                return "";
        }
    }

    #region 获取结算单列表
    private void EndList()
    {
        // The grid is bound only when rows exist; with none, it keeps what it showed before.
        DataSet ds=DBClass.dataSetQuery("select * from tEndSell where CustomerID="+Convert.ToInt32(tbID.Text));
        if(ds.Tables[0].Rows.Count>0)
        {
            dgEndList.DataSource=ds;
            dgEndList.DataBind();
        }
    }
	#endregion

    private void UpdateSellPay(int EsID,string AgoTime)
    {
        // The type filter and window match payStr, though without its Status=1 condition.
        string sql="update tSellPay set EsID="+EsID+" where Type in(1,2,3,4) and CustomerID="+Convert.ToInt32(tbID.Text);
        if(AgoTime!="")
            sql+=" and WriteTime>'"+AgoTime+"' and WriteTime<='"+dpEndDate.Date.ToString("yyyy-MM-dd")+"'";
        else
            sql+=" and WriteTime<='"+dpEndDate.Date.ToString("yyyy-MM-dd")+"'";
        ZDClass.DBClass.SQLOperation(sql);
    }

    #region 结算列表触发
    private void dgEndList_SelectedIndexChanged(object sender, System.EventArgs e)
    {
       // The settlement ID is taken from the grid's DataKeys for the selected row.
       string id=dgEndList.DataKeys[dgEndList.SelectedIndex].ToString();
       PayListBind(Convert.ToInt32(id));
    }
    private void PayListBind(int EsID)
    {
        TBillOfSell billOfSell=new TBillOfSell();
        DataSet ds=billOfSell.getPayList(Convert.ToInt32(tbID.Text),EsID);
        // An empty result leaves the previously bound payment rows in place.
        if(ds.Tables[0].Rows.Count>0)
        {
            dgPayList.DataSource=ds;
            dgPayList.DataBind();
        }
    }
    #endregion

    private void dgEndList_ItemCommand(object source, DataGridCommandEventArgs e)
    {

    }
}
