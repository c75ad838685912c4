/*
 * Page deriving from MainPageBase whose own load handler does nothing.
 */
using System;
using System.Web.Profile;

public partial class Main_Default : MainPageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
