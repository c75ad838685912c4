/*
 * Runs a dialog page that adds, edits or audits one payment record (TBuyPay) of a purchase bill
 * (TBillOfBuy). The EditID, SaveID, LookID and EndID request parameters choose the mode. On the
 * first request Page_Load binds the type list, fills the form from the stored record, shows the
 * bill's totals and attaches client-side click guards. Each of the three button handlers checks
 * its right again with TGlobal.HaveRight and then writes through TBuyPay.Add or Update; the audit
 * also rewrites the bill's totals. Results come back as alert scripts, and the R box carries "ok"
 * to the close button's script.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Security.Cryptography;

using Com.Beldador.Storage;
using ZDClass;

using System.Data.SqlClient;

public class Finance_EditCheck : PageBase
{
    /// <summary>
    /// Set to "ok" after a successful add or edit; the close button's script returns this value to
    /// the opener as window.returnValue.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox R;
    /// <summary>
    /// Holds the SaveID parameter. SaveButton_Click inserts it as BillOfBuyID, or as CustomerID
    /// when an EndID is present, and NoMoneyBind uses it as the bill id when it is not empty.
    /// </summary>
    protected System.Web.UI.WebControls.Label SellID;
    /// <summary>
    /// Id of the payment record being edited or audited, taken from EditID or LookID; ValueBind,
    /// NoMoneyBind, EditButton_Click and tbLook_Click all convert it with Convert.ToInt32.
    /// </summary>
    protected System.Web.UI.WebControls.Label PayID;
    /// <summary>
    /// Keeps the EndID query value across postbacks; a non-empty value switches SaveButton_Click to
    /// the settlement insert.
    /// </summary>
    protected System.Web.UI.WebControls.Label lbEndID;
    protected xImageButton.MouseImage EditButton;
    protected xImageButton.MouseImage tbLook;
    protected xImageButton.MouseImage SaveButton;
    protected xImageButton.MouseImage btnClose;
    protected System.Web.UI.WebControls.Label lbCountMoney;
    protected System.Web.UI.WebControls.Label lbPay;
    protected System.Web.UI.WebControls.Label lbNoPay;
    protected System.Web.UI.HtmlControls.HtmlTableCell TD1;
    protected System.Web.UI.WebControls.Label LabTitle;
    protected System.Web.UI.WebControls.TextBox tbNoMoney;
    protected System.Web.UI.WebControls.DropDownList ddlType;
    protected System.Web.UI.WebControls.TextBox tbTypeName;
    protected System.Web.UI.WebControls.DropDownList ddlPayType;
    protected System.Web.UI.WebControls.TextBox tbPayType;
    protected System.Web.UI.WebControls.TextBox tbSMan;
    protected System.Web.UI.WebControls.TextBox tbFMan;
    protected System.Web.UI.WebControls.TextBox tbAllMoney;
    protected CustomControls.DatePicker dtpTime;
    protected System.Web.UI.WebControls.TextBox tbTime;
    protected System.Web.UI.WebControls.TextBox tbMan;
    protected System.Web.UI.WebControls.TextBox tbMome;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;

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
        this.EditButton.Click += new System.Web.UI.ImageClickEventHandler(this.EditButton_Click);
        this.tbLook.Click += new System.Web.UI.ImageClickEventHandler(this.tbLook_Click);
        this.SaveButton.Click += new System.Web.UI.ImageClickEventHandler(this.SaveButton_Click);

    }
    #endregion

    /// <summary>
    /// Sets up the form from the request on first load. EditID shows the edit and audit buttons and
    /// loads the record. LookID loads it read-only and swaps the drop-downs and date picker for
    /// text boxes. SaveID only stores the bill id and leaves the form empty for a new entry. The
    /// blocks are independent, so when both EditID and LookID are given the LookID block runs last.
    /// </summary>
    private void EditBind()
    {
        if (Request.Params["EditID"] != null)
        {
            PayID.Text = Request.Params["EditID"];
            SaveButton.Visible = false;
            EditButton.Visible = true;
            tbLook.Visible = true;
            // ValueBind selects the stored type in ddlType, so the list must already be bound;
            // Page_Load calls TypeBind before EditBind for this reason.
            ValueBind();
        }
        if (Request.Params["SaveID"] != null)
        {
            SellID.Text = Request.Params["SaveID"];
        }
        if (Request.Params["LookID"]!=null) //审核
        {
            PayID.Text = Request.Params["LookID"];
            SaveButton.Visible = false;
            ddlType.Visible = false;
            ddlPayType.Visible = false;
            tbTypeName.Visible = true;
            tbPayType.Visible = true;
            tbTime.Visible = true;
            dtpTime.Visible = false;
            ValueBind();

            tbFMan.ReadOnly = true;
            tbAllMoney.ReadOnly = true;
            tbSMan.ReadOnly = true;
            tbMome.ReadOnly = true;
            tbMan.ReadOnly = true;
            tbTypeName.ReadOnly = true;
            tbPayType.ReadOnly = true;
                
        }
    }

    /// <summary>
    /// Saves changes to the loaded payment record. The amount must pass IsMoney because it is
    /// written unquoted into the update, while text fields have their single quotes doubled. The
    /// write time is today's date without a time part. A return of 0 from TBuyPay.Update is treated
    /// as success.
    /// </summary>
    private void EditButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // ISPower only changes the button's client script, so the right is checked again on the
        // server; without it the click does nothing.
        if (!TGlobal.HaveRight(this.Page, 18003, "M", "")) return;
        if (!IsMoney(tbAllMoney.Text))
        {
            Response.Write("<script langauge=javascript>alert('修改失败！');history.go(-1);</script>");
            return;
        }
        TBuyPay buy = new TBuyPay(Convert.ToInt32(PayID.Text));
        string str;
        // The Type column is not in this list, so an edit never changes whether the record is a
        // payment, refund or adjustment; PayTypeID comes from ddlType.
        str = "PayMan='{0}',PayMoney={1},PayTime='{2}',RecvedMan='{3}',Memo='{4}',PayTypeID={5},WriteMan='{6}',WriteTime='{7}'";
        str = string.Format(str, tbFMan.Text.Replace("'","''"), tbAllMoney.Text.Replace("'","''"),
            dtpTime.Date, tbSMan.Text.Replace("'","''"), tbMome.Text.Replace("'","''"),
            ddlType.SelectedValue, tbMan.Text.Replace("'","''"), DateTime.Now.ToString("yyyy-MM-dd"));
        if (buy.Update(str) == 0)
        {
            R.Text = "ok";
            Response.Write("<script langauge=javascript>alert('修改成功！');history.go(-1);</script>");
        }
        else
        {
            Response.Write("<script langauge=javascript>alert('修改失败！');history.go(-1);</script>");
        }
    }


    #region DropDownList DataBind

    /// <summary>
    /// Gives each button whose right the user lacks ("A" for save, "M" for edit, "C" for audit) an
    /// onclick that shows an alert and cancels the click. Page_Load calls this after it attaches
    /// the SaveClick handlers, so these values are the ones added last.
    /// </summary>
    private void ISPower()
    {
        if (!TGlobal.HaveRight(this.Page, 18003, "A", ""))
        {
            SaveButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page, 18003, "M", ""))
        {
            EditButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(this.Page, 18003, "C", ""))
        {
            tbLook.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
    }

    //未付款
    private void NoMoneyBind()
    {
        // Shows the bill's due, paid and unpaid amounts and fills in tbNoMoney. When SaveID is
        // set, the bill id comes from it and Type stays 0. Otherwise the bill and type are read
        // from the payment in PayID, so one of the two must hold a number for Convert.ToInt32 to
        // succeed.
        int SID = 0;
        int Type = 0;
        if (SellID.Text == "")
        {
            TBuyPay buy = new TBuyPay(Convert.ToInt32(PayID.Text));
            SID = Convert.ToInt32(buy.BillOfBuyID);
            Type = buy.Type;
        }
        else
        {
            SID = Convert.ToInt32(SellID.Text);
        }
        TBillOfBuy tbills = new TBillOfBuy(SID);
        tbills.Refurbish();
        double CountAllMoney;
        double MPayAllMoney;
        double SNoPayMoney;
        CountAllMoney = tbills.CountAllMoney;
        MPayAllMoney = tbills.PayMoney;
        SNoPayMoney = tbills.NoPayMoney;
        lbCountMoney.Text = "应付：" + tbills.CountAllMoney + "元";
        lbPay.Text = "实付：" + tbills.PayMoney + "元";
        // The unpaid label is computed as due minus paid, not read from NoPayMoney, so it goes
        // negative after an overpayment: due 500 and paid 600 shows -100.
        lbNoPay.Text = "未付：" + (tbills.CountAllMoney-tbills.PayMoney)+ "元";

        // For a payment the suggested amount is what is still owed (due 1000 and paid 400 gives
        // 600); for any other Type value it is the amount already paid.
        if (Type == (int)C_PayType.Pay)
        {
            tbNoMoney.Text = (CountAllMoney - MPayAllMoney).ToString();
        }
        else
        {
            tbNoMoney.Text = MPayAllMoney.ToString();
        }
    }
    
    #endregion

    #region Check Input

    /// <summary>
    /// Accepts surrounding spaces, a leading sign and a decimal point in the invariant culture, and
    /// nothing else. For example " -12.5 " passes, while "1,000" and "1e3" fail because thousands
    /// separators and exponents are not allowed.
    /// </summary>
    private bool IsMoney(string value)
    {
        double money;
        return double.TryParse(value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out money);
    }

    #endregion

    #region 事件

    /// <summary>
    /// The order matters: TypeBind must run before EditBind (ValueBind selects from ddlType),
    /// EditBind before NoMoneyBind (it sets PayID or SellID), and ISPower after the SaveClick
    /// handlers are attached.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            // The close button returns R's value to the opener, so the opener sees "ok" only after
            // a successful add or edit on this page.
            btnClose.Attributes.Add("onclick", "javascript:var proList=document.all.R.value;window.returnValue=proList;window.close();");
            if (Session["EmpName"] != null)
            {
                tbMan.Text = Session["EmpName"].ToString();
            }
           
            TypeBind();
            EditBind();
            SaveButton.Attributes.Add("onclick", "return SaveClick()");
            EditButton.Attributes.Add("onclick", "return SaveClick()");           
            // The audit button asks for confirmation first and then runs the same client-side
            // SaveClick check as the other buttons.
            tbLook.Attributes.Add("onclick", "if(!confirm('您确定要审核吗？')){return false;};return SaveClick()");
            NoMoneyBind();
            ISPower();
            // An EndID fixes ddlPayType to value "2" and locks it, keeps the id in lbEndID for
            // SaveButton_Click and hides TD1.
            if (Request.QueryString["EndID"] != null)
            {
                ddlPayType.SelectedValue = "2";
                ddlPayType.Enabled = false;
                lbEndID.Text = Request.QueryString["EndID"].ToString();
                TD1.Visible = false;
            }
        }
    }

    /// <summary>
    /// Clears the form after a successful add. The date is reset to today at midnight by formatting
    /// the current time as a date string and parsing it back.
    /// </summary>
    private void ReSetBind()
    {
        tbFMan.Text = "";
        tbAllMoney.Text = "";
        dtpTime.Date = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
        tbSMan.Text = "";
        tbMome.Text = "";
        ddlType.SelectedIndex = 0;
        ddlPayType.SelectedValue = "0";
        tbMan.Text = "";
        tbTypeName.Text = "";
        tbTime.Text = "";
    }
    
    /// <summary>
    /// 保存单据信息到数据库
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (!TGlobal.HaveRight(this.Page, 18003, "A", "")) return;
        long endID;
        long sellID;
        // Checked before any SQL text is built: the amount must pass IsMoney, SellID must be a
        // whole number (a sign is allowed), and an EndID, if present, must be digits only, because
        // all three are written into statements unquoted. For example an EndID of "12a" or an
        // amount of "1,000" gives the add-failed alert.
        if (!IsMoney(tbAllMoney.Text) || !long.TryParse(SellID.Text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out sellID) || (lbEndID.Text != "" && !long.TryParse(lbEndID.Text, NumberStyles.None, CultureInfo.InvariantCulture, out endID)))
        {
            Response.Write("<script langauge=javascript>alert('添加失败！');history.go(-1);</script>");
            return;
        }
        TBuyPay buy = new TBuyPay();
        // Normal insert: SellID is written as the bill id, and ddlPayType's value goes into the
        // Type column.
        string colName = "BillOfBuyID,PayMan,PayMoney,PayTime,RecvedMan,Memo,PayTypeID,Type,WriteMan,WriteTime";
        string colValue = "{0},'{1}',{2},'{3}','{4}','{5}',{6},{7},'{8}','{9}'";
        colValue = string.Format(colValue, SellID.Text.Replace("'","''"), tbFMan.Text.Replace("'","''"), tbAllMoney.Text.Replace("'","''"),
            dtpTime.Date, tbSMan.Text.Replace("'","''"), tbMome.Text.Replace("'","''"), ddlType.SelectedValue,
            ddlPayType.SelectedValue, tbMan.Text.Replace("'","''"), DateTime.Now.ToString("yyyy-MM-dd"));
        //处理为应收账款帐期结账
        if (lbEndID.Text != "")
        {
            // Settlement insert: no BillOfBuyID is written. The row gets Status 1, the SellID
            // value as CustomerID and the EndID as EsID.
            colName = "PayMan,PayMoney,PayTime,RecvedMan,Memo,PayTypeID,Type,WriteMan,WriteTime";
            colValue = "'{0}',{1},'{2}','{3}','{4}',{5},{6},'{7}','{8}'";
            colValue = string.Format(colValue, tbFMan.Text.Replace("'","''"), tbAllMoney.Text.Replace("'","''"),
            dtpTime.Date, tbSMan.Text.Replace("'","''"), tbMome.Text.Replace("'","''"), ddlType.SelectedValue,
            ddlPayType.SelectedValue, tbMan.Text.Replace("'","''"), DateTime.Now.ToString("yyyy-MM-dd"));
            colName += ",Status,EsID,CustomerID";
            colValue = colValue + ",1," + lbEndID.Text + "," + SellID.Text + "";
        }
        // A return of 0 from TBuyPay.Add is treated as success.
        if (buy.Add(colName, colValue) == 0)
        {
            
            R.Text = "ok";
            Response.Write("<script langauge=javascript>alert('添加成功！');history.go(-1);</script>");
            if (lbEndID.Text != "")
            {
                // Subtracts the amount from FrontMoney, FrontHaveMoney and EndMoney of the
                // tEndBill row; the parentheses make a negative amount subtract correctly.
                string updTEndBill = "update tEndBill set FrontMoney=FrontMoney-(" + tbAllMoney.Text.Replace("'", "''") + "),FrontHaveMoney=FrontHaveMoney";
                updTEndBill += "-(" + tbAllMoney.Text.Replace("'", "''") + "),EndMoney=EndMoney-(" + tbAllMoney.Text.Replace("'", "''") + ") where EsID=" + lbEndID.Text + "";
                DBClass.SQLOperation(updTEndBill);
                // Then takes the customer's status-1 bill with the largest CountAllMoney that
                // still covers the amount and reduces it. For example, with bills of 300 and 800
                // and an amount of 500, only the 800 bill qualifies and drops to 300. If no bill
                // is large enough, nothing more changes.
                DataSet ds = DBClass.dataSetQuery("select BillOfBuyID from tBillOfBuy where status=1 and CustomerID=" + SellID.Text + " and CountAllMoney>=" + tbAllMoney.Text.Replace("'", "''") + " order by CountAllMoney Desc");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DBClass.SQLOperation("update tBillOfBuy set CountAllMoney = CountAllMoney-(" + tbAllMoney.Text.Replace("'", "''") + ") where BillOfBuyID = " + ds.Tables[0].Rows[0]["BillOfBuyID"] + "");
                }
                ReSetBind();
                // Returns the EndID to the opener and closes the dialog; this script follows the
                // success alert in the same response.
                Response.Write("<script langauge=javascript>window.returnValue=" + lbEndID.Text + ";window.close();</script>");
            }

            ReSetBind();
        }
        else
        {
            Response.Write("<script langauge=javascript>alert('添加失败！');history.go(-1);</script>");
        }
    }

    /// <summary>
    /// Audits the payment and applies it to its bill's totals. It first marks the record with
    /// Status 1, using an update that only matches rows not already at 1. A stored Status of 1, or
    /// a 0 result from that update, stops with the already-audited alert. If the bill update then
    /// fails, Status is set back to 0 so the audit can be run again.
    /// </summary>
    private void tbLook_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (!TGlobal.HaveRight(this.Page, 18003, "C", "")) return;
        TBuyPay PayM = new TBuyPay(Convert.ToInt32(PayID.Text));
        double PayMoney = PayM.PayMoney;
        int BuyID = Convert.ToInt32(PayM.BillOfBuyID);
        int Type = PayM.Type;
        if (PayM.Status == 1 || new DBClass().UpdateDataBase("update tBuyPay set Status=1 where PayID=" + Convert.ToInt32(PayID.Text) + " and isnull(Status,0)<>1") == 0)
        {
            Response.Write("<script langauge=javascript>alert('该单据已被审核！');history.go(-1);</script>");
            return;
        }
        TBillOfBuy billOfBuy = new TBillOfBuy(BuyID);
        billOfBuy.Refurbish();
        double CountAllMoney;
        double PayAllMoney;
        double NoPayAllMoney;
        int IPayAllMoney = 0;
        CountAllMoney = billOfBuy.CountAllMoney;
        PayAllMoney = billOfBuy.PayMoney;
        NoPayAllMoney = billOfBuy.NoPayMoney;
        // Applies the payment by Type. With due 1000, paid 400 and this record 600: a payment
        // makes paid 1000 and leaves 0 owed; an adjustment makes due 1600 and leaves 1200 owed;
        // any other type lowers due to 400.
        switch (Type)
        {
            case (int)C_PayType.Pay:
                PayAllMoney = (PayAllMoney + PayMoney);
                NoPayAllMoney = CountAllMoney - PayAllMoney;
                break;
            case (int)C_PayType.Adjust:
                CountAllMoney = (CountAllMoney + PayMoney);
                NoPayAllMoney = CountAllMoney - PayAllMoney;
                break;
            default:
                CountAllMoney = (CountAllMoney - PayMoney);
                // For the other types, paid is kept between 0 and the new due, so with paid 900
                // and a new due of 800 paid becomes 800 and nothing is owed.
                if (PayAllMoney < 0)
                {
                    PayAllMoney = 0;
                }
                if (PayAllMoney > CountAllMoney)
                {
                    PayAllMoney = CountAllMoney;
                }
                NoPayAllMoney = CountAllMoney - PayAllMoney;
                break;
        }
        // A bill with nothing owed is marked fully paid with IsPayAllMoney 1, and an overpayment
        // is stored as 0 owed rather than a negative amount.
        if (NoPayAllMoney<=0)
        {
            IPayAllMoney = 1;
            NoPayAllMoney = 0;
        }
        string updSell;
        string updPay;
        updSell = "CountAllMoney=" + CountAllMoney + ",PayMoney=" + PayAllMoney + ",NoPayMoney=" + NoPayAllMoney + ",IsPayAllMoney=" + IPayAllMoney + "";
        if (billOfBuy.Update(updSell) == 0)
        {
            // The checker's name from the session and today's date are written only after the bill
            // update has succeeded.
            updPay = "Status={0},CheckMan='{1}',CheckTime='{2}'";
            updPay = string.Format(updPay, 1, Convert.ToString(Session["EmpName"]).Replace("'", "''"), DateTime.Now.ToString("yyyy-MM-dd"));
            if (PayM.Update(updPay) == 0)
            {
                Response.Write("<script langauge=javascript>alert('审核成功！');window.returnValue='ok';window.close();</script>");
            }
            else
            {
                Response.Write("<script langauge=javascript>alert('审核失败！');history.go(-1);</script>");
            }

        }
        else
        {
            // Undoes the Status 1 set by the claim step, so the record is no longer counted as
            // audited.
            PayM.Update("Status=0");
            Response.Write("<script langauge=javascript>alert('审核失败！');history.go(-1);</script>");
        }

    }

    /// <summary>
    /// Fills ddlType from base data of type TGlobal.C_GathType, showing DataValue and posting
    /// DataID; ValueBind and both save handlers rely on these ids.
    /// </summary>
    private void TypeBind()
    {
        TBaseData data = new TBaseData();
        DataSet ds = data.GetDataType(TGlobal.C_GathType);
        ddlType.DataSource = ds.Tables[0].DefaultView;
        ddlType.DataTextField = "DataValue";
        ddlType.DataValueField = "DataID";
        ddlType.DataBind(); 
    }

    /// <summary>
    /// Copies the stored payment into the form and shows the title and pay-type label that match
    /// its Type. ddlPayType is always locked afterwards, so the type of an existing record cannot
    /// be chosen here.
    /// </summary>
    private void ValueBind()
    {
        TBuyPay buy = new TBuyPay(Convert.ToInt32(PayID.Text));
        tbFMan.Text = buy.PayMan;
        tbAllMoney.Text = buy.PayMoney.ToString();
        dtpTime.Date = buy.PayTime;
        tbSMan.Text = buy.RecvedMan;
        tbMome.Text = buy.Memo;
        ddlType.SelectedValue = buy.PayTypeID.ToString();
        tbMan.Text = buy.WriteMan;
        // Copies the selected type's text for the read-only view; this needs the stored PayTypeID
        // to be one of the ids TypeBind loaded.
        tbTypeName.Text = ddlType.SelectedItem.ToString();
        tbTime.Text = buy.PayTime.ToString("yyyy-MM-dd");
        if (buy.Type == (int)C_PayType.Pay)
        {
            LabTitle.Text = "付款信息";
            tbPayType.Text = "付款";
            ddlPayType.SelectedValue = ((int)C_PayType.Pay).ToString();
        }
        // A refund is not selected in ddlPayType; the list is hidden and the text box shown in its
        // place.
        if (buy.Type == (int)C_PayType.Return)
        {
            LabTitle.Text = "退款信息";
            tbPayType.Visible = true;
            tbPayType.Text = "退款";
            ddlPayType.Visible = false;
        }
        if (buy.Type == (int)C_PayType.Adjust)
        {
            LabTitle.Text = "调整项目信息";
            tbPayType.Text = "调整项目";
            ddlPayType.SelectedValue = ((int)C_PayType.Adjust).ToString();
        }
        ddlPayType.Enabled = false;
    }

    #endregion
}
