/*
 * On every request sets the embedded ProcBaseData1 control to GoodsType 2, the same as
 * ProductModel, but DataType 5, with index settings 3, 2 and 1.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class Config_ProductSpec : PageBase 
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        ProcBaseData1.GoodsType = 2;//产品	
        ProcBaseData1.DataType = 5; //--规格
        ProcBaseData1.IndexCell = 3;//--规格--代码
        ProcBaseData1.IndexCellEn = 2; //--规格--拼音简码
        ProcBaseData1.IndexCellType = 1;
    }
}
