using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Com.Beldador.Storage;

/// <summary>
/// 客户档案的添加（CustomerAE.aspx?CompID=）与修改（CustomerAE.aspx?CutID=）：tCustomer（Type=1 客户）；
/// 带 Type=0 时为供应商档案（Type=0 供应商）
/// </summary>
public partial class Customer_CustomerAE : PageBase
{
    #region Web 窗体设计器生成的代码
    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        this.ibnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibnSave_Click);
    }
    #endregion

    /// <summary>
    /// 1 客户，0 供应商
    /// </summary>
    private int CustKind
    {
        get { return Request.Params["Type"] == "0" ? 0 : 1; }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            btnClose.Attributes.Add("onclick", "window.close();");
            ibnSave.Attributes.Add("onclick", "return SaveClick()");
            TCustomer cust = new TCustomer();
            BindList(ddlCustType, cust, CustKind == 1 ? TGlobal.C_CustomerType : TGlobal.C_ProviderType);
            BindList(ddlTransType, cust, TGlobal.C_TransType);
            lbCompID.Text = Request.Params["CompID"] != null ? Convert.ToInt32(Request.Params["CompID"]).ToString() : Session["CompID"].ToString();
            if (Request.Params["CutID"] != null)
            {
                lblMessage.Text = "修改客户";
                lbID.Text = Convert.ToInt32(Request.Params["CutID"]).ToString();
                ShowCust(new TCustomer(Convert.ToInt32(lbID.Text)));
            }
        }
    }

    private static void BindList(DropDownList ddl, TCustomer cust, int iDataType)
    {
        ddl.DataSource = cust.GetListClass(iDataType);
        ddl.DataTextField = "DataValue";
        ddl.DataValueField = "DataID";
        ddl.DataBind();
        ddl.Items.Insert(0, new ListItem("", ""));
    }

    private void ShowCust(TCustomer cust)
    {
        tbCustNO.Text = cust.CustNO;
        tbShortName.Text = cust.ShortName;
        tbFullName.Text = cust.FullName;
        tbAreaID.Text = cust.AreaID == 0 ? "" : cust.AreaID.ToString();
        tbAreaName.Text = cust.AreaName;
        if (ddlCustType.Items.FindByValue(cust.CustomerTypeID.ToString()) != null) ddlCustType.SelectedValue = cust.CustomerTypeID.ToString();
        if (ddlTransType.Items.FindByValue(cust.TransTypeID.ToString()) != null) ddlTransType.SelectedValue = cust.TransTypeID.ToString();
        tbEmpID.Text = cust.EmpID == 0 ? "" : cust.EmpID.ToString();
        tbEmpName.Text = cust.SellerName;
        ddlKind.SelectedValue = cust.CustType == 0 ? "0" : "1";
        tbIndentTime.Text = cust.IndentTime;
        tbCorporation.Text = cust.Corporation;
        tbCorpMobile.Text = cust.CorpMobile;
        tbLinkMan.Text = cust.LinkMan;
        tbLinkMobile.Text = cust.LinkMobile;
        tbTel1.Text = cust.Tel1;
        tbTel2.Text = cust.Tel2;
        tbEmail.Text = cust.Email;
        tbPost.Text = cust.Post;
        tbFax.Text = cust.Fax;
        tbContactAdd.Text = cust.ContactAdd;
        tbHttp.Text = cust.Http;
        tbSendGoodsAdd.Text = cust.SendGoodsAdd;
        tbBank.Text = cust.Bank;
        tbBankAccount.Text = cust.BankAccount;
        tbRatepayingNO.Text = cust.RatepayingNO;
        tbCreditDays.Text = cust.CreditDays.ToString();
        tbCreditMondy.Text = cust.CreditMondy.ToString();
        tbMemo.Text = cust.Memo;
    }

    private static string SqlText(TextBox tb)
    {
        return "'" + tb.Text.Trim().Replace("'", "''") + "'";
    }

    private static string SqlID(string sValue)
    {
        int n;
        return int.TryParse(sValue, out n) && n > 0 ? n.ToString() : "NULL";
    }

    private void ibnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        int iCreditDays = 0;
        decimal dCreditMondy = 0;
        if ((tbCreditDays.Text.Trim() != "" && !int.TryParse(tbCreditDays.Text.Trim(), out iCreditDays))
            || (tbCreditMondy.Text.Trim() != "" && !decimal.TryParse(tbCreditMondy.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out dCreditMondy)))
        {
            Response.Write("<script language=javascript>alert('请输入正确的信用天数和信用额度！');history.go(-1);</script>");
            return;
        }
        string[] sCols = { "CustNO", "ShortName", "FullName", "AreaID", "CustomerTypeID", "TransTypeID", "EmpID", "CustType", "IndentTime", "Corporation",
            "CorpMobile", "LinkMan", "LinkMobile", "Tel1", "Tel2", "Email", "Post", "Fax", "ContactAdd", "Http", "SendGoodsAdd", "Bank", "BankAccount",
            "RatepayingNO", "CreditDays", "CreditMondy", "Memo" };
        string[] sVals = { SqlText(tbCustNO), SqlText(tbShortName), SqlText(tbFullName), SqlID(tbAreaID.Text), SqlID(ddlCustType.SelectedValue),
            SqlID(ddlTransType.SelectedValue), SqlID(tbEmpID.Text), ddlKind.SelectedValue == "1" ? "1" : "0", SqlText(tbIndentTime), SqlText(tbCorporation),
            SqlText(tbCorpMobile), SqlText(tbLinkMan), SqlText(tbLinkMobile), SqlText(tbTel1), SqlText(tbTel2), SqlText(tbEmail), SqlText(tbPost), SqlText(tbFax),
            SqlText(tbContactAdd), SqlText(tbHttp), SqlText(tbSendGoodsAdd), SqlText(tbBank), SqlText(tbBankAccount), SqlText(tbRatepayingNO),
            iCreditDays.ToString(), dCreditMondy.ToString(CultureInfo.InvariantCulture), SqlText(tbMemo) };
        int iResult;
        if (lbID.Text == "")
        {
            iResult = new TCustomer().Add(string.Join(",", sCols) + ",Type,DelFlag,CompID,DeptID,MangerID",
                string.Join(",", sVals) + "," + CustKind + ",1," + SqlID(lbCompID.Text) + "," + SqlID(Session["DeptID"].ToString()) + "," + SqlID(Session["EmpID"].ToString()));
        }
        else
        {
            string[] sSet = new string[sCols.Length];
            for (int i = 0; i < sCols.Length; i++)
            {
                sSet[i] = sCols[i] + "=" + sVals[i];
            }
            TCustomer cust = new TCustomer();
            cust.ID = Convert.ToInt32(lbID.Text);
            iResult = cust.Update(string.Join(",", sSet));
        }
        if (iResult == 0)
        {
            Response.Write("<script language=javascript>alert('保存成功！');window.returnValue='ok';window.close();</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('保存失败！');history.go(-1);</script>");
        }
    }
}
