using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;

using Com.Beldador.Storage;

public partial class Config_PowerGroup : PageBase
{ 
    protected void Page_Load(object sender, EventArgs e)
    {
        BaseData1.DataType = TGlobal.C_RightsGroup;
        //设置排除的列
        BaseData1.IndexCell = 3;
        BaseData1.IndexCellEn = 2;
        BaseData1.IndexCellType = 1;
    }
}
