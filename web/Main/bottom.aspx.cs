/*
 * Shows the current company, department and employee name in three labels on the first request. It
 * reads them from session values. The company and department names come from TCompany and TDept
 * once each gets its ID.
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

public partial class Bottom : System.Web.UI.Page
{
    protected Label lblCompName;
    protected Label lblDeptName;
    protected Label lblUserName;
    protected HtmlForm Form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            TCompany tCompany = new TCompany();
            TDept tDept = new TDept();
            // Throws if CompID or DeptID is missing from the session or is not an integer, because
            // neither ToString nor int.Parse is guarded.
            tCompany.ID = int.Parse(Session["CompID"].ToString());
            tDept.ID = int.Parse(Session["DeptID"].ToString());
            lblCompName.Text = tCompany.GetFullName();
            lblDeptName.Text = tDept.GetFullName();
            // EmpName is shown as stored, with no lookup.
            lblUserName.Text = Session["EmpName"].ToString();
        }
    }
}
