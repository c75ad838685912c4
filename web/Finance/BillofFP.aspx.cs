/*
 * Edits and audits one invoice record in tbillofFP. The invoice is raised against either a sales
 * order or a purchase order, as chosen in the type drop-down. Page_Load runs on every request and
 * rebuilds the source order's item grid, total, customer and uninvoiced remainder, which is the
 * order total minus audited invoices of the same type. The save and audit handlers run later in
 * the same postback, so they compare against these fresh figures. btnSave_Click inserts a row when
 * the query string has no objid and otherwise updates that row; btnCheck_Click audits the row and
 * may flag the source order as invoiced.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using xImageButton;
using ZDClass;
using System.Data.SqlClient ;

namespace erp.Finance
{
	/// <summary>
	/// BilloffP 的摘要说明。
	/// </summary>
    public partial class BillofFP : PageBase
    {
        /// <summary>
        /// 0:收款; 1:退款; 2:返点; 3:调整项目; 4:维护费用; 5:托运费用
        /// </summary>
        private int _TakeoutType = 0;

        #region 网页控件
        protected xImageButton.MouseImage btnCheck;
        protected xImageButton.MouseImage btnSave;
        protected xImageButton.MouseImage btnDel;
        protected xImageButton.MouseImage btnClose;
     
        protected System.Web.UI.WebControls.Label lblBillTitle;
        protected System.Web.UI.WebControls.TextBox txBillNO;
        protected System.Web.UI.WebControls.Label lblStatus;
        protected System.Web.UI.WebControls.DropDownList ddlTakeoutTypeID;        
        protected System.Web.UI.WebControls.TextBox txFPmoney;
        protected System.Web.UI.WebControls.TextBox txWKJE;
        protected System.Web.UI.WebControls.Label lblSell;
        protected System.Web.UI.WebControls.TextBox txBillOfSellNo;
        protected System.Web.UI.WebControls.ImageButton btnQueryBillOfSell;
        protected System.Web.UI.HtmlControls.HtmlInputHidden billofsellbuyid;
        protected System.Web.UI.WebControls.TextBox txCusName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden cusid;
        protected System.Web.UI.WebControls.TextBox txtEmpName;
        protected System.Web.UI.WebControls.ImageButton btnQueryPutinEmp;
        protected System.Web.UI.HtmlControls.HtmlInputHidden empid;
        protected System.Web.UI.WebControls.DataGrid DgBillList;
        protected System.Web.UI.WebControls.TextBox txMakeBillEmp;
        protected System.Web.UI.WebControls.TextBox txCheckMan;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txfmoney;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox txSL;
        protected System.Web.UI.WebControls.Image imgCheck;
       #endregion

        /// <summary>
        /// 绑定确定按钮事件
        /// </summary>
        private void _BindBtnClickEven()
        {
        }

        /// <summary>
        /// 绑定审核按钮
        /// </summary>
        private void _BindCheckedBtn()
        {
        }

        /// <summary>
        /// 绑定收款类型
        /// </summary>
        /// <param name="pPutinType"></param>
        private void _BindTakeoutType(int pPutinType)
        {
        }

        /// <summary>
        /// 绑定标题
        /// </summary>
        private void _BindTitle()
        {                 
        }

        /// <summary>
        /// 新增
        /// </summary>
        private void _SaveNew()
        {
        }

        /// <summary>
        /// 修改
        /// </summary>
        private void _SaveUpdate()
        {
                            
        }


        /// <summary>
        /// 绑定产品列表
        /// </summary>
        private void BindGrid()
        {
        }
       
        #region 事件
        /// <summary>
        /// 审核
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Runs after Page_Load in the same postback, so txWKJE already holds the remainder
            // from invoices audited before this one. The audit stamps today's short date and the
            // session employee as checker on the row named by objid. A missing or non-numeric
            // objid becomes NULL, and the update then matches no row.
            Database.SQLOperation("update tbilloffp set status=1,checkdate='" + System.DateTime.Now.ToShortDateString() + "',checkmanid=" +Session["EmpId"].ToString() + " where billfpid=" +_SqlNumber(Request["objid"]));
            //金额相等时将发票状态设置为已完成
            if (double.Parse(txFPmoney.Text) == double.Parse(txWKJE.Text))
            {
                // Full-coverage example: order total 1000 with 600 already audited shows 400 in
                // txWKJE; auditing a 400 invoice flags the order, while a 300 one leaves it open.
                // The drop-down text picks the order table, and the order id is read back from the
                // invoice row itself, not from the page.
                if (ddlTakeoutTypeID.SelectedItem.Text == "销售开票")
                {//销售发票需将销售单状态设为已开票
                    Database.SQLOperation("update tbillofsell set FPstatus=1 where billofsellid=(select billofsellbuyid from tbilloffp where billfpid=" +_SqlNumber(Request["objid"]) + ")");
                }
                else
                {//采购发票需将采购单状态设为已开票
                    Database.SQLOperation("update tbillofbuy set FPstatus=1 where billofbuyid=(select billofsellbuyid from tbilloffp where billfpid=" +_SqlNumber(Request["objid"]) + ")");
                }
            }
            Response.Write("<script>alert('审核已成功..');</script>");
        }
        private void btnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
        }
        private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        { 
            //数据判断
            if (empid.Value == "")
            {
                Response.Write("<script>alert('请选择经手人..');</script>");
                return;
            }
            // Checks stop at the first failure, in this order: handler chosen, amount positive,
            // amount within the remainder, tax rate in range, then basis order chosen. Any box
            // that double.Parse cannot read lands in the catch and gets the generic input alert.
            try
            {
                if (txFPmoney.Text == "" || double.Parse(txFPmoney.Text) <= 0)
                {
                    Response.Write("<script>alert('发票金额有误..');</script>");
                    return;
                }
                // An amount equal to the remainder is allowed, so an invoice can close the order
                // exactly. Against a total of 1000 with 700 audited, anything above 300 is
                // refused; unaudited invoices do not reduce the remainder.
                if (double.Parse(txFPmoney.Text) > double.Parse(txWKJE.Text))
                {
                    Response.Write("<script>alert('发票金额已超过未开金额..');</script>");
                    return;
                }
                // The rate is a percentage, and both 0 and 100 are accepted.
                if (double.Parse(txSL.Text) > 100 || double.Parse(txSL.Text) < 0 ) 
                {
                    Response.Write("<script>alert('税率输入有误..');</script>");
                    return;
                }
            }
            catch
            {
                Response.Write("<script>alert('数据输入有误..');</script>");
                return;
            }
            if (billofsellbuyid.Value == "")
            {
                Response.Write("<script>alert('请选择发票依据..');</script>");
                return;
            }
            // Type code stored on the invoice is 0 for sales and 1 for purchase. Page_Load's
            // remainder queries filter on the same codes, so the two must stay in step.
            string strType="0";
            if (ddlTakeoutTypeID.SelectedItem.Text == "销售开票")
            {
                strType = "0";
            }
            else
            {
                strType = "1";
            }
            string strSQL = "";
            if (Request["objid"] == null)
            {
                // Positional insert, so the order of values must match the column order of
                // tbillofFP; a literal 0 and two NULLs follow the type. Tax amount is rate/100
                // times invoice amount, so 13 and 1000 give 130. The bill number is the one
                // getCode produced at first load.
                strSQL = "insert into tbillofFP values('" + _SqlText(txBillNO.Text) + "'," + _SqlNumber(billofsellbuyid.Value) + "," + double.Parse(txFPmoney.Text) + ",'" + System.DateTime.Now.ToShortDateString() + "'," + Session["EmpId"].ToString() + "," + strType + ",0,NULL,NULL,'" + _SqlText(empid.Value) + "'," + _SqlNumber(cusid.Value) + ",'" + _SqlText(txCusName.Text) + "','" + _SqlText(txBillOfSellNo.Text) + "'," + double.Parse(txSL.Text) + "," + double.Parse(txSL.Text)/100* double.Parse(txFPmoney.Text) + ")";
            }
            else
            {
                // Rewrites every editable field and restamps maker and make date with the current
                // user and today, but leaves billFPno and status as stored.
                strSQL = "update tbilloffp set billofsellbuyid=" + _SqlNumber(billofsellbuyid.Value) + ",fmoney=" + double.Parse(txFPmoney.Text) + ",makedate='" + System.DateTime.Now.ToShortDateString() + "',makemanid=" + Session["EmpId"].ToString() + ",type=" + strType + ",JSR=" + _SqlNumber(empid.Value) + ",cusid=" + _SqlNumber(cusid.Value) + ",cusname='" + _SqlText(txCusName.Text) + "',billofsellbuycode='" + _SqlText(txBillOfSellNo.Text)  + "',Cess=" + double.Parse(txSL.Text) + ",CessMoney=" +double.Parse(txSL.Text)/100*double.Parse(txFPmoney.Text) + " where billFPid=" + _SqlNumber(Request["objid"]);
            }
            Database.SQLOperation(strSQL);
            Response.Write("<script>alert('操作已成功');window.close();</script>");
        }
        private void DeleteProduct(string ProcID)
        {
        }

        /// <summary>
        /// 栏位绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DgBillList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
        }

        /// <summary>
        /// 初始化单据
        /// </summary>
        private void InitBillOfSell()
        {
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent wires the button handlers before base.OnInit, so they are in place
        /// when postback events are raised.
        /// </summary>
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
            this.btnCheck.Click += new System.Web.UI.ImageClickEventHandler(this.btnCheck_Click);
            this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
            this.btnClose.Click += new System.Web.UI.ImageClickEventHandler(this.btnClose_Click);
        }
        #endregion

        /// <summary>
        /// Runs on every request, before any click handler. The select button's client script
        /// follows the drop-down's current text, so once the type changes the button opens the
        /// matching sales or purchase picker.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            //发票按钮
            if (ddlTakeoutTypeID.SelectedItem.Text == "销售开票")
            {
                btnQueryBillOfSell.Attributes.Add("onclick", "fnSelBillOfSell();");
            }
            else
            {
                btnQueryBillOfSell.Attributes.Add("onclick", "fnSelBillOfBuy();");
            }
             btnQueryPutinEmp.Attributes.Add("onclick", "doGetRetValue();");//查询结算人
            btnClose.Attributes.Add("onClick", "window.close();");          
            if (!IsPostBack)
			{
                // A new page gets a fresh bill number and the current user as maker. When objid
                // names a stored invoice, the loading below replaces these with the stored values.
                txBillNO.Text = getCode();  
                txMakeBillEmp.Text=Session["EmpName"].ToString();
                lblBillTitle.Text = Database.COMPANYNAME;           
                if (Request["objid"] != null)
                {
                //初始化资料
                    DataSet ds = Database.dataSetQuery("select * from tbilloffp where billfpid=" + _SqlNumber(Request["objid"]));
                    // If no row matches objid, the form stays blank as for a new bill. A save
                    // still takes the update path, because objid is present.
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        //加载历史资料
                        txBillNO.Text = ds.Tables[0].Rows[0]["billFPno"].ToString();                        
                        txFPmoney.Text = ds.Tables[0].Rows[0]["fmoney"].ToString();
                        txCusName.Text = ds.Tables[0].Rows[0]["cusname"].ToString();
                        cusid.Value = ds.Tables[0].Rows[0]["cusid"].ToString();
                        txBillOfSellNo.Text = ds.Tables[0].Rows[0]["billofsellbuycode"].ToString();
                        billofsellbuyid.Value = ds.Tables[0].Rows[0]["billofsellbuyid"].ToString();
                        // JSR holds the handler's employee id and is looked up in
                        // tCompanyEmployee, while the maker is looked up in tEmployee.
                        txtEmpName.Text = Database.QueryScalar("select EmpName from tCompanyEmployee where EmpID=" + ds.Tables[0].Rows[0]["JSR"].ToString());
                        empid.Value = ds.Tables[0].Rows[0]["JSR"].ToString();
                        txMakeBillEmp.Text = Database.QueryScalar("select EmpName from tEmployee where EmpID=" + ds.Tables[0].Rows[0]["makemanid"].ToString());
                        // The checker box shows whoever opens the saved bill, as the prospective
                        // auditor.
                        txCheckMan.Text = Session["EmpName"].ToString();
                        btnCheck.Visible = true;
                        // Type 1 selects the second drop-down item, treated here as the purchase
                        // entry; any other value leaves the selection as it is.
                        if (ds.Tables[0].Rows[0]["type"].ToString() == "1")
                        {
                            ddlTakeoutTypeID.SelectedIndex = 1;
                        }
                        // An audited bill is read-only here: both action buttons are hidden and
                        // the audited stamp is shown.
                        if (ds.Tables[0].Rows[0]["status"].ToString() == "1")//单据已审核，作废,完成
                        {
                            btnCheck.Visible = false;
                            btnSave.Visible = false;
                            imgCheck.Visible = true;
                            lblStatus.Text = "已审核";
                        }
                        txSL.Text = ds.Tables[0].Rows[0]["Cess"].ToString() ;
                    }
                }               
            }
            // With no basis order chosen the id stays "0", and a non-numeric hidden value becomes
            // "NULL". Either way the string is non-empty, so the block below runs on every
            // request.
            string strBillOfSellBuyId = "0";
            if (billofsellbuyid.Value != null && billofsellbuyid.Value != String.Empty)
            {
                strBillOfSellBuyId = _SqlNumber(billofsellbuyid.Value);
            }
            //初始化列表
            if (strBillOfSellBuyId != null && strBillOfSellBuyId != String.Empty)
            {
                if (ddlTakeoutTypeID.SelectedItem.Text == "销售开票")
                {
                    // Customer name and id are refilled from the source order each time, replacing
                    // the values loaded from the invoice row.
                    DataSet ds = Database.dataSetQuery("select goodscode,goodsname,nums,price,(nums*price) as allmoney from tdetailofsell where billofsellid=" + strBillOfSellBuyId);
                    DgBillList.DataSource = ds;
                    DgBillList.DataBind();
                    //获取总金额
                    txfmoney.Text = Database.QueryScalar("select countallmoney from tbillofsell where billofsellid=" + strBillOfSellBuyId);
                    txCusName.Text = Database.QueryScalar("select CustomerName from tbillofsell where billofsellid=" + strBillOfSellBuyId);
                    cusid.Value = Database.QueryScalar("select CustomerID from tbillofsell where billofsellid=" + strBillOfSellBuyId);
                    //获取已开票金额
                    string strFmoney = Database.QueryScalar("select sum(fmoney) from tbilloffp where status=1 and type=0 and billofsellbuyid=" + strBillOfSellBuyId);
                    // Sums only audited sales invoices (type 0) for this order, and an empty sum
                    // counts as 0. Example: total 1000 with audited invoices of 300 and 200 leaves
                    // 500.
                    double dblFmoney=0;
                    if(strFmoney!="")
                    {
                        dblFmoney=double.Parse(strFmoney);
                    }
                    //未开金额赋值
                    if (txfmoney.Text == "")
                        txfmoney.Text = "0";
                    // A blank total is set to "0" first, so the subtraction never parses empty
                    // text.
                    txWKJE.Text = Convert.ToString( double.Parse(txfmoney.Text) - dblFmoney );
                }
                else
                {
                    // Mirrors the sales branch against tdetailofbuy and tbillofbuy, summing type 1
                    // invoices.
                    DataSet ds = Database.dataSetQuery("select goodscode,goodsname,nums,price,(nums*price) as allmoney from tdetailofbuy where billofbuyid=" + strBillOfSellBuyId);
                    DgBillList.DataSource = ds;
                    DgBillList.DataBind();
                    //获取总金额
                    txfmoney.Text = Database.QueryScalar("select countallmoney from tbillofbuy where billofbuyid=" + strBillOfSellBuyId);
                    txCusName.Text = Database.QueryScalar("select CustomerName from tbillofbuy where billofbuyid=" + strBillOfSellBuyId);
                    cusid.Value = Database.QueryScalar("select CustomerID from tbillofbuy where billofbuyid=" + strBillOfSellBuyId);
                    //获取已开票金额
                    string strFmoney = Database.QueryScalar("select sum(fmoney) from tbilloffp where status=1 and type=1 and billofsellbuyid=" + strBillOfSellBuyId);
                    double dblFmoney = 0;
                    if (strFmoney != "")
                        dblFmoney = double.Parse(strFmoney);
                    //未开金额赋值
                    if (txfmoney.Text == "")
                        txfmoney.Text = "0";
                    txWKJE.Text = Convert.ToString(double.Parse(txfmoney.Text) - dblFmoney);
                }
                // The total field and its label are shown once this block has filled them.
                txfmoney.Visible = true;
                Label1.Visible = true;
            }
        }

        protected void ddlTakeoutTypeID_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Clears only the handler choice when the type switches; the basis order and its
            // figures stay as they are.
            empid.Value = "";
        }
        #region 公共方法

        private string getCode()
        {
            // isnull turns an empty table into 0, so the first number ends in 1.
            string ret =Database.QueryScalar("select isnull(max(billFPid),0)+1 from tbillofFP");
            // Year, month and day are joined without zero padding: month 3, day 5 and next id 42
            // give the year followed by 3542.
            return "FP-" + System.DateTime.Now.Year+System.DateTime.Now.Month+System.DateTime.Now.Day+ ret;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        private static string _SqlText(string pValue)
        {
            // Doubles each single quote so the value fits inside a quoted SQL literal, so it's
            // becomes it''s. Null becomes an empty string.
            return pValue == null ? "" : pValue.Replace("'", "''");
        }

        /// <summary>
        /// 取SQL中的编号值，无效时为NULL
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        private static string _SqlNumber(string pValue)
        {
            long lngValue;
            // Text that parses as a long is returned normalised, so 007 becomes 7. Anything else,
            // including null and empty text, becomes the literal NULL, and a test like
            // billfpid=NULL matches no rows.
            if (long.TryParse(pValue, out lngValue))
                return lngValue.ToString();
            return "NULL";
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// 0:收款; 1:退款; 2:返点; 3:调整项目; 4:维护费用; 5:托运费用
        /// </summary>
        public int GoodsType
        {
            get { return this._GoodsType; }
            set { this._GoodsType = value; }
        }

        /// <summary>
        /// 0:收款; 1:退款; 2:返点; 3:调整项目; 4:维护费用; 5:托运费用
        /// </summary>
        public int TakeoutType
        {
            // Plain accessor over _TakeoutType; nothing in this class reads either property.
            get { return this._TakeoutType; }
            set { this._TakeoutType = value; }
        }

        /// <summary>
        /// 类型
        /// </summary>
        private int _GoodsType = 2;
	}
}
