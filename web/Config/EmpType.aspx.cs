using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

using ZDClass;
using System.Data.SqlClient;
public partial class Config_EmpType : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        BaseData1.DataType = 17;
    }
}
