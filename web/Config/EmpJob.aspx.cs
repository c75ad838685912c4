/*
 * On every request, including postbacks, sets the embedded BaseData1 control's DataType to 18 and
 * changes nothing else.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;

public partial class Config_EmpJob : PageBase 
{

    protected void Page_Load(object sender, System.EventArgs e)
    {
        BaseData1.DataType = 18;
    }
}
