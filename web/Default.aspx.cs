/*
 * Handles the login form. On first load it issues a four-character verification code, keeps it in
 * view state and may show an expiry label. On login it checks a cutoff date, then the typed code,
 * then the credentials, in that order. A successful logon loads the employee record, copies its
 * fields into session, sets a non-persistent forms authentication cookie and redirects to the main
 * page. Each failure shows an alert, and all failures except the cutoff also issue a new code.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Com.Beldador.Storage;


public partial class _Default : System.Web.UI.Page
{
    protected void btnLogin_Click(object sender, EventArgs e)
    {

        // Once the current time passes a fixed cutoff, every login is refused before any other
        // check runs.
        if (DateTime.Compare(DateTime.Now, new DateTime(2019, 8, 1)) > 0)
        {
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "LoginError", TGlobal.JavascriptAlertInfo(false, "试用期已到"));
            return;
        }
        
        int empID = 0; 
        
        // The trimmed input must match the stored code exactly, case included. A mismatch replaces
        // the code, so one code cannot be retried.
        if (txDynamicCode.Text.Trim() != ViewState["DynamicCode"].ToString())
        {
            Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "LoginError", TGlobal.JavascriptAlertInfo(false, "验证码输入不正确。"));
            GetCode();
            return;
        }

        TEmployee Employee = new TEmployee();
       
        empID = Employee.Logon(txAccount.Text.Trim(), txPwd.Text.Trim());
        switch (empID)
        {
           case -1://账号或密码输入不正确
                Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "LoginError", TGlobal.JavascriptAlertInfo(false, "账号或密码输入不正确。"));
                GetCode();

                break;
            case 0://该账号被禁用
                Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "LoginError", TGlobal.JavascriptAlertInfo(false, "该账号已被禁用。"));
                GetCode();

                break;
            default://登陆成功
                // ID is set before Refurbish, so the session values below come from the record
                // loaded for that ID.
                Employee.ID = empID;
                Employee.Refurbish();

                Session["EmpID"] = Employee.ID;
                Session["cEmpID"] = Employee.cEmpID;
                Session["EmpNO"] = Employee.NO;
                Session["EmpName"] = Employee.Name;
                Session["CompID"] = Employee.CompID;
                Session["DeptID"] = Employee.DeptID;
                Session["DeptNO"] = (new TDept(Employee.DeptID)).NO;
                Session["Account"] = Employee.Account;
                FormsAuthentication.SetAuthCookie(Employee.Name, false);


                Response.Redirect("Main/Default.aspx");

                break;
        }
    }

    /// <summary>
    /// 获取验证码
    /// </summary>
    private void GetCode()
    {
        string StrCode = TGlobal.GetDynamicCode(4);
        ViewState["DynamicCode"] = StrCode;
        lblDynamicCode.Text = StrCode;
        txDynamicCode.Text = "";
    }

    private void Page_Load(object sender, EventArgs e)
    {       
        if (!Page.IsPostBack)
        {
            GetCode();

            if (TGlobal.IsExpires(0))
            {
                lblExpires.Style["Color"] = "green";
                lblExpires.Visible = true;
            } 
            // Both checks run, so when both are true the label ends up red.
            if (TGlobal.IsExpires(1))
            {
                lblExpires.Style["Color"] = "red";
                lblExpires.Visible = true;
            }      
        }
    }







}
