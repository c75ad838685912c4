/*
 * On every request sets the embedded base-data tree control to DataType "3" (passed as a string
 * here), Qxdata 11034 and PackType.aspx as the page address it uses.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class Config_PackType : PageBase 
{

    protected void Page_Load(object sender, System.EventArgs e)
    {
		BaseDataTree1.DataType = "3";
		BaseDataTree1.Qxdata = 11034;
		BaseDataTree1.Url = "PackType.aspx";	
    }
}
