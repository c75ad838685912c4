/*
 * On every request sets the embedded ProcBaseData1 control to GoodsType 3 and DataType 19, using
 * the same 3, 2, 1 index settings as the other ProcBaseData1 pages here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class Config_PackModel : PageBase 
{

    protected void Page_Load(object sender, System.EventArgs e)
    {
        ProcBaseData1.GoodsType = 3;//包装材料	
        ProcBaseData1.DataType = 19; //--型号
        ProcBaseData1.IndexCell = 3;//--型号--代码
        ProcBaseData1.IndexCellEn = 2; //--型号--拼音简码
        ProcBaseData1.IndexCellType = 1;
	}
}
