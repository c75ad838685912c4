using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using IXRIRA.WebComponents;
using ZDClass;

public partial class Config_PayType : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            BaseDataTree1.DataType = "6";
            BaseDataTree1.Qxdata = 11028;
            BaseDataTree1.Url = "PayType.aspx"; 
        }
    }
}
