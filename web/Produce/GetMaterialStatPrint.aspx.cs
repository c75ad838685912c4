/*
 * Renders a print view of material-issue statistics: on the first request the grid is bound to the
 * static TGetMaterial.DsprintStat dataset, with totals over OutNums and AllMoney, and each data
 * row's numeric goods type in cell 11 is replaced by a display name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;

public partial class Produce_GetMaterialStatPrint : PageBase
{
    TGetMaterial gm = new TGetMaterial();

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }
    
    /// <summary>
    ///		设计器支持所需的方法 - 不要使用代码编辑器修改
    ///		此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {    
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
    }
    #endregion

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            KDataGrid1.ConnDs = TGetMaterial.DsprintStat;
            KDataGrid1.TotalField = "OutNums,AllMoney";
            KDataGrid1.BindGrid();
        }
    }

    private void KDataGrid1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        // Header and footer items have ItemIndex -1, and rows whose first cell equals HideText are
        // filler rows. Both are skipped, so int.Parse only sees data rows, where cell 11 must hold
        // an integer or a FormatException is thrown.
        string ID = e.Item.Cells[0].Text;
        string GoodsType = e.Item.Cells[11].Text;
        //初始化LABEL数据
        if (e.Item.ItemIndex != -1 && ID != KDataGrid1.HideText)
        {
            Label lblGoodsType = (Label)e.Item.FindControl("lblGoodsType");
            lblGoodsType.Text = TGlobal.GoodsTypeName(int.Parse(GoodsType));
        } 
    }
}
