using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using IXRIRA.WebComponents;
using ZDClass;

public partial class Config_ProductType : PageBase
{
    #region Web Form

    protected void Page_Load(object sender, EventArgs e)
    {
        BaseDataTree1.DataType = "2";
        BaseDataTree1.Qxdata = 11028;
        BaseDataTree1.Url = "ProductType.aspx"; 
    }

    #endregion
}
