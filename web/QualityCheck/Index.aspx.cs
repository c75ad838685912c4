/*
 * Only serves its markup, since Page_Load is empty; Profile and ApplicationInstance just cast or
 * return the current context's objects.
 */
using System;

public class QualityCheck_Index : System.Web.UI.Page
{
	protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected void Page_Load(object sender, EventArgs e)
    {

    }
   #region Web 窗体设计器生成的代码
   protected new System.Web.Profile.DefaultProfile Profile
   {
    get
    {
     return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
    }
   }
   protected new System.Web.HttpApplication ApplicationInstance
   {
    get
    {
     return this.Context.ApplicationInstance;
    }
   }
#endregion
}
