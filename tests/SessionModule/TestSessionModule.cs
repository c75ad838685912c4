// Test-only HTTP module, added by ./test.sh to its own copy of Web.config (never to web/Web.config).
// Sign-in is refused by the trial check, so tests begin behind it: a request carrying the cookie
// "erptest=<EmpID>" gets the session that Default.aspx's successful branch fills.
using System.Web;
using Com.Beldador.Storage;

public class TestSessionModule : IHttpModule
{
    public void Init(HttpApplication app)
    {
        app.PostAcquireRequestState += delegate
        {
            HttpContext ctx = app.Context;
            HttpCookie c = ctx.Request.Cookies["erptest"];
            if (c == null || ctx.Session == null || c.Value == System.Convert.ToString(ctx.Session["EmpID"])) return;
            TEmployee Employee = new TEmployee(int.Parse(c.Value));
            ctx.Session["EmpID"] = Employee.ID;
            ctx.Session["cEmpID"] = Employee.cEmpID;
            ctx.Session["EmpNO"] = Employee.NO;
            ctx.Session["EmpName"] = Employee.Name;
            ctx.Session["CompID"] = Employee.CompID;
            ctx.Session["DeptID"] = Employee.DeptID;
            ctx.Session["DeptNO"] = (new TDept(Employee.DeptID)).NO;
            ctx.Session["Account"] = Employee.Account;
        };
    }

    public void Dispose() { }
}
