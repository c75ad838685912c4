using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using IXRIRA.WebComponents;

public partial class Config_MidProcModel : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    { 
        ProcBaseData1.GoodsType = 1;
        ProcBaseData1.DataType = 10;
        ProcBaseData1.IndexCell = 3;
        ProcBaseData1.IndexCellEn = 2;
        ProcBaseData1.IndexCellType = 1;
    }
}
