/*
 * Prints one craft-route sheet chosen by the SheetID query value. On the first request with a
 * non-empty SheetID, the header labels are filled, pcr loads the sheet header into the text boxes,
 * and pcrd supplies the detail rows, bound with ProductFee totalled. While rows bind, the status
 * code in column 3 is turned into coloured label text.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;

public partial class Produce_PdCrafRouteEditPrint : PageBase
{
    TPdCrafRoute pcr = new TPdCrafRoute();
    TPdCrafRouteDetail pcrd = new TPdCrafRouteDetail();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            txSheetID.Value = Request.QueryString["SheetID"];
            // Without a SheetID nothing is filled, not even the sheet name or the company labels.
            if (txSheetID.Value != null && txSheetID.Value != "")
            {
                labSheetName.Text = TGlobal.Name_PdCrafRoute;
                lblPhone.Text = "联系电话：" + Database.COMPANYPHONE;
                lblCompanyName.Text = lblCompanyName.Text + Database.COMPANYNAME;
                lblPrintTime.Text = lblPrintTime.Text + DateTime.Now.ToString();
                pcr.DataList(txSheetID.Value);

                txNO.Value = pcr.CrafNo;
                txWName.Text = pcr.CrafName;
                txProNo.Text = pcr.ProductNo;
                txPName.Text = pcr.ProductName;
                txToFee.Text = pcr.ToFee;
                txunit.Text = pcr.Unit;
                txMemo.Text = pcr.Memo;

                KDataGrid1.ConnDs = pcrd.GetDetailPages(txSheetID.Value);
                KDataGrid1.TotalField = "ProductFee";
                KDataGrid1.BindGrid();

            }
        }
    }

    protected void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        string rowIndex = e.Item.Cells[0].Text;
        string detID = e.Item.Cells[1].Text;
        // Cells 0, 1 and 3 are read for every item, header and footer included, so each grid row
        // needs at least four cells.
        string status = e.Item.Cells[3].Text;


        if (e.Item.ItemIndex != -1 && rowIndex != KDataGrid1.HideText)
        {


            Label labSta = (Label)e.Item.FindControl("lblStatus");
            // Status "1" shows 运行 in blue and "2" shows 故障 in red; any other code leaves lblStatus
            // as its template set it.
            switch (status)
            {
                case "1":
                    labSta.Text = "运行";
                    labSta.ForeColor = Color.Blue;
                    break;
                case "2":
                    labSta.Text = "故障";
                    labSta.ForeColor = Color.Red;
                    break;
            }
        }
    }

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);

    }
    #endregion

}
