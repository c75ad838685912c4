/*
 * Handles entry of an expense bill. On first load it either shows a stored bill and its detail
 * lines with Save hidden, when an id comes in the query string, or prepares a new bill with the
 * next bill number from getCode. On each postback, expense item IDs posted in the ExesID hidden
 * field are merged into a comma list in ViewState["ExesID"]. dgBind then saves the amounts typed
 * in the grid to ViewState["strMoney"] and rebinds the grid from that ID list. Saving inserts one
 * tBillofExes header row and one tdetailofexes row per grid item in a single SQL transaction, then
 * reports the outcome in a script alert that also closes the window.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using Com.Beldador.Storage;



public partial class FYD : PageBase
{
    /// <summary>
    /// Only miSave has a server click handler; miClose and miSave also get client onclick scripts
    /// in Page_Load on every request.
    /// </summary>
    protected IXRIRA.WebComponents.xMouseImage miPrint,miDel,miCheck,miSave,miClose;
    protected System.Web.UI.WebControls.Label lbltitle;
	protected System.Web.UI.WebControls.TextBox txBillNO;
	protected System.Web.UI.WebControls.TextBox txDeptName;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txDeptID;
	protected System.Web.UI.WebControls.TextBox txCustName;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txCustID;
	protected System.Web.UI.WebControls.TextBox txJSR;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txJSRID;
	protected System.Web.UI.WebControls.TextBox txPayName;
	protected System.Web.UI.HtmlControls.HtmlInputHidden txPayID;
	protected System.Web.UI.WebControls.TextBox txTx;
	/// <summary>
	/// Posted back by name and read through Request.Form in Page_Load, where its comma-separated
	/// item IDs are merged into ViewState["ExesID"].
	/// </summary>
	protected System.Web.UI.HtmlControls.HtmlInputHidden ExesID;
	protected System.Web.UI.WebControls.Button btnAdd;
	protected System.Web.UI.WebControls.DataGrid DgBillList;
	protected System.Web.UI.WebControls.TextBox txUpfrontMoney;
	protected System.Web.UI.WebControls.TextBox txGetProCount;
	protected System.Web.UI.WebControls.TextBox txfactMoney;
	protected System.Web.UI.WebControls.Label LblMakelMan;
	protected System.Web.UI.WebControls.Label LblCheckMan;
	protected System.Web.UI.WebControls.TextBox txCsrID;
	protected System.Web.UI.WebControls.TextBox txAreaID;
	protected System.Web.UI.WebControls.TextBox txBillID;
	protected System.Web.UI.WebControls.TextBox txStatus;
	protected System.Web.UI.WebControls.TextBox txOrderID;
	protected System.Web.UI.WebControls.Panel lblRelative;
	protected System.Web.UI.WebControls.Image imgCheck;
	
    private void Page_Load(object sender, System.EventArgs e)
    {
        this.btnAdd.Attributes.Add("onclick","return selectExes()");
        this.miClose.Attributes.Add("onclick","window.close()");
        this.miSave.Attributes.Add("onclick","return SaveValidate();");

        // Runs on every request, so a postback takes the number that is next at that moment; when
        // a stored bill is shown, the number is overwritten with its ExesCode below.
        this.txBillNO.Text = this.getCode();
        if(!this.IsPostBack)
        {
            this.miSave.Visible=true;
            // Session["EmpName"] must be set, since calling ToString on a null session value
            // throws.
            this.LblMakelMan.Text = this.Session["EmpName"].ToString();

            if (Request["id"]!=null && Request["id"]!="")
            {
                // Doubling single quotes lets the id sit inside the quoted SQL literals of the two
                // queries below.
                string id = Request["id"].Replace("'","''");
                // Joins the detail lines to base data for the item name and type; the detail's
                // factmoney is aliased to fullMoney, so the grid shows the recorded amounts.
                DgBillList.DataSource = Database.dataSetQuery("select b.datavalue,d.*,a.factmoney as fullMoney,a.exestypeid as dataid ,c.datavalue as exestype,d.JSRID,d.JSR from tdetailofexes  a,tBaseData b,tbaseDatatree c,tbillofexes d where b.dataid=a.exestypeid and b.goodsid=c.dataid and a.BillofExesCode=d.ExesCode and a.billofexescode='"+id+"'");
                DgBillList.DataBind();

                System.Data.DataSet ds = Database.dataSetQuery("select * from tbillofexes where ExesCode='"+id+"'");
                // If no header row matches the id, the page keeps the fresh-bill values and Save
                // stays visible.
                if(ds.Tables[0].Rows.Count > 0)
                {
                    txBillNO.Text = ds.Tables[0].Rows[0]["ExesCode"].ToString();
                    LblMakelMan.Text = ds.Tables[0].Rows[0]["makeMan"].ToString();
                    txfactMoney.Text = ds.Tables[0].Rows[0]["factMoney"].ToString();
                    txUpfrontMoney.Text = ds.Tables[0].Rows[0]["fullMoney"].ToString();
                    txDeptID.Value = ds.Tables[0].Rows[0]["tDeptID"].ToString();
                    txDeptName.Text = ds.Tables[0].Rows[0]["tDeptNamre"].ToString();
                    txCustID.Value = ds.Tables[0].Rows[0]["tCustomerID"].ToString();
                    txCustName.Text = ds.Tables[0].Rows[0]["tCustomername"].ToString();
                    txJSRID.Value = ds.Tables[0].Rows[0]["JSRID"].ToString();
                    txJSR.Text = ds.Tables[0].Rows[0]["JSR"].ToString();
                    txJSRID.Value = ds.Tables[0].Rows[0]["JSRID"].ToString();
                    txJSR.Text = ds.Tables[0].Rows[0]["JSR"].ToString();
                    txJSRID.Value = ds.Tables[0].Rows[0]["JSRID"].ToString();
                    txPayID.Value = ds.Tables[0].Rows[0]["PayID"].ToString();
                    // The payment name is looked up by the PayID just read, so it is built into
                    // this query unquoted.
                    txPayName.Text = Database.QueryScalar("select datavalue from tbasedata where dataid="+txPayID.Value);
                    // Hiding Save leaves a stored bill view-only on this page.
                    this.miSave.Visible=false;
                }
            }
        }
        else
        {
            if(Request.Form["ExesID"] != null)
            {
                // The first posted list is stored as it arrives; later posts are merged into it.
                if(this.ViewState["ExesID"] == null)
                    this.ViewState.Add("ExesID",Request.Form["ExesID"]);
                else
                {
                    if(Request.Form["ExesID"] != null)
                    {
                        string strExesID = Request.Form["ExesID"];
                        string[] ExesInfo = strExesID.Split(new char[]{','});
                        string exesIDs = this.ViewState["ExesID"].ToString();
                        foreach(string ID in ExesInfo)
                        {
                            // Wrapping both sides in commas matches whole IDs only. For example,
                            // with a stored list of "3,15" and a posted "5", ",3,15," does not
                            // contain ",5,", so the list becomes "3,15,5".
                            if(("," + exesIDs + ",").IndexOf("," + ID + ",") == -1)
                                exesIDs = exesIDs +"," +ID;
                        }
                        this.ViewState.Add("ExesID",exesIDs);
                    }
                }
                // Page_Load runs before postback event handlers, so this rebind and the strMoney
                // snapshot happen before miSave_Click or DgBillList_DeleteCommand run.
                this.dgBind();
            }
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
        this.miSave.Click += new System.Web.UI.ImageClickEventHandler(this.miSave_Click);
        this.DgBillList.ItemDataBound+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.DgBillList_ItemDataBound);
        this.DgBillList.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DgBillList_DeleteCommand);
    }
    #endregion

    /// <summary>
    /// Removes the ID in the row's first cell from ViewState["ExesID"] and rebinds the grid.
    /// </summary>
    private void DgBillList_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
        string exesIDs = this.ViewState["ExesID"].ToString();
        string[] strArray = exesIDs.Split(new char[]{','});
        // The new list starts with "0,0" and is followed by every remaining ID. For example,
        // deleting 15 from "3,15,5" gives "0,0,3,5"; the zeros parse as 0 in dgBind and join its
        // IN list.
        string strReturn = "0"+",0";
        string deletedID = e.Item.Cells[0].Text;
        foreach(string cid in strArray)
        {
            if(cid != deletedID)
                strReturn +=","+cid;
        }
        this.ViewState.Add("ExesID",strReturn);
        txfactMoney.Text = "0";
        this.dgBind();
    }
    
    /// <summary>
    /// Does two things in order: it snapshots the amounts currently typed in the grid, then reloads
    /// the rows for the stored ID list.
    /// </summary>
    private void dgBind()//计算表格数据方法
    {
        string strMoney = "0";
        foreach(System.Web.UI.WebControls.DataGridItem di in DgBillList.Items)
        {
            // The leading "0" is joined to the first amount with no separator. Amounts 12 and 5
            // give "012,5,", which splits into "012", "5" and an empty trailing entry, so each
            // row's ItemIndex picks its own entry.
            strMoney = strMoney + ((TextBox)di.FindControl("TextBox1")).Text + ",";
        }
        this.ViewState.Add("strMoney",strMoney);
            
        if(this.ViewState["ExesID"] != null)
        {
            string strIDs = "";
            foreach(string ID in this.ViewState["ExesID"].ToString().Split(new char[]{','}))
            {
                long tmpID;
                // Only entries that parse as long are kept, so blanks and other text drop out. For
                // example, "3, x,,15" becomes "3,15".
                if(long.TryParse(ID.Trim(), out tmpID))
                    strIDs += (strIDs=="" ? "" : ",") + tmpID;
            }
            // With no valid IDs, "0" keeps the IN clause valid SQL.
            if(strIDs=="")
                strIDs = "0";
            // Every reloaded row gets fullMoney 0. The DataSet is kept in ViewState and sent to
            // the grid from there.
            this.ViewState.Add("dataset", Database.dataSetQuery("select 0 as fullMoney,tb.dataid,tb.datavalue,tba.datavalue as exestype from tbasedata tb,tbasedatatree tba where tb.goodsid=tba.dataid and  tb.dataid in ("+ strIDs +")"));
            DgBillList.DataSource = ((System.Data.DataSet)this.ViewState["dataset"]);
            DgBillList.DataBind();
        }			   
    }
	/// <summary>
	/// 获取编号
	/// </summary>
	/// <returns></returns>
    private string getCode()
    {
        // The last bill is taken as the one with the highest ExesID, not the highest code.
        System.Data.DataSet dsOrder=Database.dataSetQuery("select top 1 ExesCode from tBillofExes order by ExesID desc");
        if(dsOrder.Tables[0].Rows.Count==0)
        {
            return "FY-000000001";
        }
        else
        {
            string BillNO=dsOrder.Tables[0].Rows[0][0].ToString();
            // Drops the first seven characters ("FY-" plus four digits) and parses the rest. The
            // seed "FY-000000001" leaves "00001", which gives 2. If the remainder is not all
            // digits, int.Parse throws.
            BillNO=BillNO.Substring(7);
            BillNO.LastIndexOf("0");
            int tmp=int.Parse(BillNO);
            tmp++;

            // The prefix takes the current year, but the counter continues from the last stored
            // code rather than restarting.
            BillNO= "FY-"+DateTime.Now.Year.ToString();

            // Left-pads the counter to five digits, so 2 becomes "00002". A counter of five or
            // more digits gets no padding.
            for(int i=0;i<5-tmp.ToString().Length;i++)
            {
                BillNO=BillNO+"0";
            }

            BillNO +=  tmp;
            return BillNO;
        }
    }
	/// <summary>
	/// 保存
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
    private void miSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Holds the row count of the last detail insert; the message at the end depends on it.
        int i=0;
        // A bill with no detail rows is rejected before any database work.
        if(DgBillList.Items.Count==0)
        {
            Response.Write("<script>alert('请添加费用明细')</script>");
            return;
        }
        SqlConnection cn=new SqlConnection(DBClass.getConnStr());
        cn.Open();
        SqlTransaction trans=cn.BeginTransaction();
        SqlCommand cmd=cn.CreateCommand();
        cmd.Transaction=trans;
        try
        {
            // The insert has no column list, so values must follow tBillofExes column order; the
            // three NULLs fill the columns between the make date and the actual amount.
            cmd.CommandText="insert into tBillofExes values(@BillNO,@PayID,@DeptID,@DeptName,@CustID,@CustName,@MakeMan,@MakeManID,@JSR,@JSRID,@MakeDate,NULL,NULL,NULL,@FactMoney,@UpfrontMoney,@Tx)";
            cmd.Parameters.AddWithValue("@BillNO",txBillNO.Text);
            cmd.Parameters.AddWithValue("@PayID",txPayID.Value);
            cmd.Parameters.AddWithValue("@DeptID",txDeptID.Value);
            cmd.Parameters.AddWithValue("@DeptName",txDeptName.Text);
            cmd.Parameters.AddWithValue("@CustID",txCustID.Value);
            cmd.Parameters.AddWithValue("@CustName",txCustName.Text);
            cmd.Parameters.AddWithValue("@MakeMan",Session["EmpName"].ToString());
            cmd.Parameters.AddWithValue("@MakeManID",Session["EmpID"].ToString());
            cmd.Parameters.AddWithValue("@JSR",txJSR.Text);
            cmd.Parameters.AddWithValue("@JSRID",txJSRID.Value);
            // The date is sent as a short date string in the server's current culture.
            cmd.Parameters.AddWithValue("@MakeDate",DateTime.Now.ToShortDateString());
            cmd.Parameters.AddWithValue("@FactMoney",txfactMoney.Text);
            cmd.Parameters.AddWithValue("@UpfrontMoney",txUpfrontMoney.Text);
            // An empty remark is stored as NULL rather than as an empty string.
            cmd.Parameters.AddWithValue("@Tx",txTx.Text=="" ? (object)DBNull.Value : txTx.Text);
            cmd.ExecuteNonQuery();
            // Relies on dgBind having stored strMoney earlier in this same postback.
            string str=((string)this.ViewState["strMoney"]);
            string[] strArray=str.Split(new char[]{','});
            foreach(DataGridItem di in DgBillList.Items)
                {
                    // The command is reused, so the header's parameters must be cleared before
                    // each detail insert.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "insert into tdetailofexes values(@BillNO,@ExesTypeID,@Money,'aa',@MakeDate)";
                    cmd.Parameters.AddWithValue("@BillNO",txBillNO.Text);
                    // The first cell holds the item's dataid, which is stored as the expense type.
                    cmd.Parameters.AddWithValue("@ExesTypeID",di.Cells[0].Text);
                    cmd.Parameters.AddWithValue("@Money",strArray[di.ItemIndex]);
                    cmd.Parameters.AddWithValue("@MakeDate",DateTime.Now.ToShortDateString());
                    // Each insert overwrites i, so success is judged by the last detail row alone.
                    i=cmd.ExecuteNonQuery();
                }

            trans.Commit();
            cn.Close();

            txfactMoney.Text="0";
        }
        catch
        {
            // Any exception rolls back the header and all details together and forces the failure
            // message. The exception itself is not reported.
            i=0;
            trans.Rollback();
            cn.Close();
        }

        // Both outcomes close the window after the alert.
        if(i>0)
            Response.Write("<script langauge=javascript>alert('保存成功！');window.close();</script>");
        else
            Response.Write("<script langauge=javascript>alert('保存失败！');window.close();</script>");
    }
	/// <summary>
	/// GRID 数据绑定
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
    private void DgBillList_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Header, footer and other non-data rows have no amount box.
        if(e.Item.ItemType ==ListItemType.Item || e.Item.ItemType ==ListItemType.AlternatingItem)
        {
            // The 合计 (total) row gets no amount handlers.
            if(e.Item.Cells[1].Text!="合计")
            {
                TextBox obj = (TextBox)e.Item.FindControl("TextBox1");
                // Each change calls the client function sumMoney with the box's client ID.
                obj.Attributes.Add("onchange","sumMoney('"+obj.ClientID+"')");
                // Allows only key codes 48 to 57 (digits) and 46 (the period).
                obj.Attributes.Add("onkeypress","javascript:return ((event.keyCode>=48&&event.keyCode<=57) || (event.keyCode==46));");
            }
        }
    }

}
