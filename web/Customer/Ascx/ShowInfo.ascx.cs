/*
 * Shows one customer's details in a user control: on the first request it reads a numeric CutID
 * from the query string, loads that customer into a TCustomer and copies its fields into the
 * labels. The embedded CustInfo1 control gets the same id and is hidden unless the host page has
 * set CustType to something other than zero. LabMangeStr writes one text into four labels.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using System.Data.SqlClient;


public partial class Customer_Ascx_ShowInfo : UserControlBase
{

    /// <summary>
    /// Needs cutAdd to be set already. It calls Refurbish first, then copies the fields, turning
    /// the numeric and time fields into text with ToString.
    /// </summary>
    private void BackACust()
    {   
        cutAdd.Refurbish();
        CutCoding.Text = cutAdd.CustNO;
        CutShort.Text = cutAdd.ShortName;
        CutFullName.Text = cutAdd.FullName ;
        Label2.Text = cutAdd.FullName;
        CutAreaName.Text = cutAdd.AreaName;
        CutSectorName.Text = cutAdd.DeptName;
        CutTypeName.Text = cutAdd.ClassName;
        CutWayName.Text = cutAdd.TransTypeName;
        CutClerkName.Text = cutAdd.SellerName;
        CutChinaMan.Text = cutAdd.Corporation;
        CutChinaManSJ.Text = cutAdd.CorpMobile;
        CutManageMan.Text = cutAdd.LinkMan;
        CutManageManSJ.Text = cutAdd.LinkMobile;
        CutRegularCall.Text = cutAdd.Tel1;
        CutStandCall.Text = cutAdd.Tel2;
        CutEMail.Text = cutAdd.Email;
        CutYB.Text = cutAdd.Post;
        CutFox.Text = cutAdd.Fax;
        CutAddress.Text = cutAdd.ContactAdd;
        CutHttp.Text = cutAdd.Http;
        CutGetAddress.Text = cutAdd.SendGoodsAdd;
        CutOpenYY.Text = cutAdd.Bank;
        CutYYUser.Text = cutAdd.BankAccount;
        CutLSNum.Text = cutAdd.RatepayingNO;
        CreditNumDay.Text = cutAdd.CreditDays.ToString();
        CreditNumMoney.Text = cutAdd.CreditMondy.ToString();
        CutContent.Text = cutAdd.Memo;
        // Zero shows 一般客户, and any other value, such as 1 or 2, shows 上报客户.
        CustType1.Text = cutAdd.CustType == 0 ? "一般客户" : "上报客户";
        tbIndentTime.Text = cutAdd.IndentTime.ToString();
    }

    
    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// Stays null until Judgment finds a CutID, so BackACust is only called from there.
    /// </summary>
    protected TCustomer cutAdd;

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {

    }
    #endregion

    private string JudgmentStr;

    /// <summary>
    /// Does nothing without CutID. Convert.ToInt32 throws on a non-numeric id such as "abc" and
    /// returns 0 for an empty one.
    /// </summary>
    private void Judgment()
    {
        if (Request.QueryString["CutID"] != null)
        {
            CustInfo1.BgColor = "M";
            CustInfo1.CutID = Request.Params["CutID"].ToString();
            JudgmentStr = Request.QueryString["CutID"];
            Label1.Text = JudgmentStr;
            cutAdd = new TCustomer(Convert.ToInt32(JudgmentStr));
            BackACust();
        }
    }

    /// <summary>
    /// The default of 0 hides CustInfo1. A host must set it before Page_Load to keep CustInfo1
    /// shown.
    /// </summary>
    private int _CustType=0;

    public int CustType
    {
        get { return _CustType; }
        set { _CustType = value; }
    }

    /// <summary>
    /// Write-only, with no getter.
    /// </summary>
    public string LabMangeStr
    {
        set
        {
            LabMange1.Text = value;
            LabMange2.Text = value;
            LabMange3.Text = value;
            LabMange4.Text = value;
        }

    }



    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Closes the browser window on the client, with no postback.
            btnClose.Attributes.Add("onclick", "window.close();");
            Judgment();
            // Runs after Judgment, so CustInfo1 has its id and colour even when it is hidden.
            if (_CustType == 0)
            {
                CustInfo1.Visible = false;
            }
        }
    }
}
