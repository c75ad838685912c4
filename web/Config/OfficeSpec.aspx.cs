using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using IXRIRA.WebComponents;

public partial class Config_OfficeSpec : PageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ProcBaseData1.GoodsType = 4;
            ProcBaseData1.DataType = 22;
            ProcBaseData1.IndexCell = 3;
            ProcBaseData1.IndexCellEn = 2;
            ProcBaseData1.IndexCellType = 1; 
        }
    }
}
