using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;

using Com.Beldador.Storage;
public partial class Config_MaterielSpec : PageBase
{  
    protected void Page_Load(object sender, EventArgs e)
    {
        ProcBaseData1.GoodsType = 0;
        ProcBaseData1.DataType = 13;
        ProcBaseData1.IndexCell = 3;
        ProcBaseData1.IndexCellEn = 2;
        ProcBaseData1.IndexCellType = 1;
    }
}
