/*
 * On every request, including postbacks, sets the embedded BaseData1 control to DataType 25 and
 * sets its IndexCell, IndexCellEn and IndexCellType properties to 3, 2 and 1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using Com.Beldador;
using ZDClass;

public partial class Config_EquipmentsType : PageBase 
{

    protected void Page_Load(object sender, System.EventArgs e)
    {
        BaseData1.DataType = 25;
        BaseData1.IndexCell = 3;
        BaseData1.IndexCellEn = 2;
        BaseData1.IndexCellType = 1;
    }
}
