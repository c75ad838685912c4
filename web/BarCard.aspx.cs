/*
 * Renders the Card query string value into a barcode image with Code128Rendering and returns it as
 * PNG bytes. Nothing is written when Card is missing or empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using GenCode128;


public partial class BarCard : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        String Card = Request.QueryString["Card"];

        if (!string.IsNullOrEmpty(Card))
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            // The image is encoded into a memory stream first because the response is sent
            // afterwards as one byte array.
            Code128Rendering.MakeBarcodeImage(Card, 1, true).Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            Response.ContentType = "image/png";
            Response.BinaryWrite(ms.ToArray());
        } 
    }
}
