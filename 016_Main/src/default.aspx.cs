using System;
using System.Web.Profile;

public partial class _Default : MainPageBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
