/*
 * On every request, including postbacks, sets the embedded BaseData1 control to DataType 8 with
 * index settings 3, 2 and 1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class Config_wuliaoleibie : PageBase 
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        BaseData1.DataType = 8;
        BaseData1.IndexCell = 3;
        BaseData1.IndexCellEn = 2;
        BaseData1.IndexCellType = 1;
    }
}
