using System;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Com.Beldador.Storage;

/// <summary>
/// 客户合同的添加（ContractList 的添加按钮）与修改（修改列：ContractEdit.aspx?ContID=），附件存放在 Customer/Slave 下
/// </summary>
public partial class Customer_ContractEdit : PageBase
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

    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            btnClose.Attributes.Add("onclick", "window.close();");
            ibnSave.Attributes.Add("onclick", "return SaveClick()");
            if (Request.Params["ContID"] != null)
            {
                lbID.Text = Convert.ToInt32(Request.Params["ContID"]).ToString();
                TContract cont = new TContract(Convert.ToInt32(lbID.Text));
                tbCustID.Text = cont.CustomerID.ToString();
                tbCustName.Text = cont.CustomerName;
                tbContCoding.Text = cont.NO;
                tbContName.Text = cont.Title;
                tbContMoney.Text = cont.AllMoney.ToString();
                dpStartTime.Date = DateValue(cont.StartDate);
                dpEndTime.Date = DateValue(cont.EndDate);
                tbManName.Text = cont.Name;
                tbBodyNo.Text = cont.Identity;
                tbContAddress.Text = cont.Address;
                tbContTel.Text = cont.Tel;
                dpSureTime.Date = DateValue(cont.UnderwriteDate);
                tbContent.Text = cont.Content;
                tbMone.Text = cont.Memo;
                lbSlave1.Text = HttpUtility.HtmlEncode(cont.Adjunct1);
                lbSlave2.Text = HttpUtility.HtmlEncode(cont.Adjunct2);
            }
        }
    }

    private static DateTime DateValue(string sDate)
    {
        return sDate == "" ? DateTime.MinValue : DateTime.Parse(sDate);
    }

    private static string SqlText(string sValue)
    {
        return sValue.Replace("'", "''");
    }

    private static string SqlDate(DateTime dDate)
    {
        return dDate == DateTime.MinValue ? "NULL" : "'" + dDate.ToString("yyyy-MM-dd") + "'";
    }

    private static readonly string[] ScriptExts = { ".aspx", ".ashx", ".asmx", ".asax", ".ascx", ".master", ".axd", ".svc", ".rem", ".soap", ".xoml", ".xamlx", ".config", ".cs", ".vb" };

    // 保存附件到 Customer/Slave，返回文件名；未选择文件时返回原附件名
    private string SaveSlave(System.Web.UI.HtmlControls.HtmlInputFile file, string sOld)
    {
        if (file.PostedFile == null || file.PostedFile.FileName == "")
        {
            return sOld;
        }
        string sName = Path.GetFileName(file.PostedFile.FileName.Replace("\\", "/")).TrimEnd('.', ' ');
        if (Array.IndexOf(ScriptExts, Path.GetExtension(sName).ToLowerInvariant()) >= 0)
        {
            return sOld;
        }
        file.PostedFile.SaveAs(Path.Combine(Server.MapPath("Slave"), sName));
        return sName;
    }

    private void ibnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        int iCustID;
        decimal dMoney;
        if (!int.TryParse(tbCustID.Text.Trim(), out iCustID))
        {
            Response.Write("<script language=javascript>alert('请选择客户！');history.go(-1);</script>");
            return;
        }
        if (!decimal.TryParse(tbContMoney.Text.Trim() == "" ? "0" : tbContMoney.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out dMoney))
        {
            Response.Write("<script language=javascript>alert('请输入正确的金额！');history.go(-1);</script>");
            return;
        }
        string sAdjunct1 = SaveSlave(fileSlave1, HttpUtility.HtmlDecode(lbSlave1.Text));
        string sAdjunct2 = SaveSlave(fileSlave2, HttpUtility.HtmlDecode(lbSlave2.Text));
        int iResult;
        if (lbID.Text == "")
        {
            TContract cont = new TContract();
            string sFields = "CustomerID,ContractNO,Title,AllMoney,StartDate,EndDate,Name,Identity,Address,Tel,UnderwriteDate,Content,Memo,Adjunct1,Adjunct2,DelFlag";
            string sValues = iCustID + ",'" + SqlText(tbContCoding.Text) + "','" + SqlText(tbContName.Text) + "'," + dMoney.ToString(CultureInfo.InvariantCulture) + ","
                + SqlDate(dpStartTime.Date) + "," + SqlDate(dpEndTime.Date) + ",'" + SqlText(tbManName.Text) + "','" + SqlText(tbBodyNo.Text) + "','"
                + SqlText(tbContAddress.Text) + "','" + SqlText(tbContTel.Text) + "'," + SqlDate(dpSureTime.Date) + ",'" + SqlText(tbContent.Text) + "','"
                + SqlText(tbMone.Text) + "','" + SqlText(sAdjunct1) + "','" + SqlText(sAdjunct2) + "',1";
            iResult = cont.Add(sFields, sValues);
        }
        else
        {
            TContract cont = new TContract(Convert.ToInt32(lbID.Text));
            string sSet = "CustomerID=" + iCustID + ",ContractNO='" + SqlText(tbContCoding.Text) + "',Title='" + SqlText(tbContName.Text) + "',AllMoney="
                + dMoney.ToString(CultureInfo.InvariantCulture) + ",StartDate=" + SqlDate(dpStartTime.Date) + ",EndDate=" + SqlDate(dpEndTime.Date)
                + ",Name='" + SqlText(tbManName.Text) + "',Identity='" + SqlText(tbBodyNo.Text) + "',Address='" + SqlText(tbContAddress.Text)
                + "',Tel='" + SqlText(tbContTel.Text) + "',UnderwriteDate=" + SqlDate(dpSureTime.Date) + ",Content='" + SqlText(tbContent.Text)
                + "',Memo='" + SqlText(tbMone.Text) + "',Adjunct1='" + SqlText(sAdjunct1) + "',Adjunct2='" + SqlText(sAdjunct2) + "'";
            iResult = cont.Update(sSet);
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
