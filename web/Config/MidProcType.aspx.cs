using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using IXRIRA.WebComponents;
using ZDClass;

public partial class Config_MidProcType : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        BaseDataTree1.DataType = "1";
        BaseDataTree1.Qxdata = 11029;
        BaseDataTree1.Url = "MidProcType.aspx";
    }
}
