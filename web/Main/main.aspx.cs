/*
 * On the first request, fills the same three labels as the bottom page from session values. It
 * then binds the repeater to the menu entries saved for the current employee.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using Com.Beldador.Storage;
using ZDClass;

public partial class Main_Main : System.Web.UI.Page
{
    protected Label lblCompName;
    protected Label lblDeptName;
    protected Label lblUserName;
    protected Repeater dlPMenu;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            TCompany tCompany = new TCompany();
            TDept tDept = new TDept();
            // A missing or non-numeric CompID or DeptID in the session throws here.
            tCompany.ID = int.Parse(Session["CompID"].ToString());
            tDept.ID = int.Parse(Session["DeptID"].ToString());
            lblCompName.Text = tCompany.GetFullName();
            lblDeptName.Text = tDept.GetFullName();
            lblUserName.Text = Session["EmpName"].ToString();
            PMenuBind();


        }
    }
    /// <summary>
    /// 常用功能菜单绑定
    /// </summary>
    protected void PMenuBind()
    {
        // EmpID is parsed to int before it is joined into the SQL text, so a non-numeric value
        // fails here and never reaches the query.
        int empId = int.Parse(Session["EmpID"].ToString());
        // Each tMenuOfPerson row for the employee gives one repeater item. URL and MenuName come
        // from subqueries on tMenu, so a MenuID with no matching tMenu row gives null for both.
        dlPMenu.DataSource = DBClass.dataSetQuery("select (select URL from tMenu where MenuID=A.MenuID)as URL,(select MenuName from tMenu where MenuID=A.MenuID)as MenuName from tMenuOfPerson A where EmpID=" + empId.ToString());
        dlPMenu.DataBind();
    }
}
