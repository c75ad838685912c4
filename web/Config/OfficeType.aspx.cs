using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using IXRIRA.WebComponents;
using ZDClass;

public partial class Config_OfficeType : PageBase
{ 
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            BaseDataTree1.DataType = "4";
            BaseDataTree1.Qxdata = 11037;
            BaseDataTree1.Url = "OfficeType.aspx"; 
        }
    }
}
