/*
 * Shows one work-calculation sheet chosen by the SheetID query value and lets the user edit the
 * quantity of each detail row. Page_Load loads the header through Pd and binds the detail grid.
 * While rows bind, client scripts are attached to each txNumberEdit box, and the box IDs are
 * collected into TotalNumName, which the footer writes out as a script variable. On save, the
 * header fee is stored first, then each row's quantity, and then the grid is rebound.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using Com.Beldador.Storage;
using System.Text;

public partial class Produce_PdCalcWork : PageBase
{
    TPdCalcWork Pd = new TPdCalcWork();
    /// <summary>
    /// Comma-separated client IDs of the rows' txNumberEdit boxes, rebuilt on each binding; two
    /// rows give "id1,id2," with a trailing comma.
    /// </summary>
    string TotalNumName = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            labSheetName.Text = TGlobal.Name_PdCalcWork;
            txSheetID.Value = Request.QueryString["SheetID"];
            if (txSheetID.Value != null && txSheetID.Value != "")
            {
                Pd.DataList(txSheetID.Value);
                txEmpName.Text = Pd.EmpName;
                txpNo.Text = Pd.pNo;
                txStartDate.Text = Pd.CalcDate;
                txCompleteDate.Text = Pd.StartDate;
                txCalcDate.Text = Pd.CalcDate;
                txManFee.Text = Pd.ManFee.ToString();

                KDataGrid1.ConnDs = Pd.GetDetailPages(txSheetID.Value);
                KDataGrid1.TotalField = "Number,Fee";
                KDataGrid1.BindGrid();
            }
        }
    }

    protected void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        string rowIndex = e.Item.Cells[0].Text;

        // ItemIndex is -1 for the header and footer, and rows whose first cell equals HideText are
        // skipped, the same test upCalcDetail uses.
        if (e.Item.ItemIndex != -1 && rowIndex != KDataGrid1.HideText)
        {
            TextBox txNumberEdit = (TextBox)e.Item.Cells[7].FindControl("txNumberEdit");
            string NumName=txNumberEdit.ClientID;
            TotalNumName=TotalNumName+NumName+",";

            txNumberEdit.Attributes.Add("onchange", "javascript:CalMoney();");
            // Allows key codes 48 to 57, which are the digits, or any code up to 46, which takes
            // in '.' and '-'.
            txNumberEdit.Attributes.Add("onkeypress", "javascript:return event.keyCode>=48&&event.keyCode<=57|| event.keyCode<=46;");
            e.Item.Attributes.Add("onClick", "OnGridFoucsClick(this);");
        }
        // The footer is bound after every item row, so TotalNumName is complete when the script
        // block is registered here.
        if (e.Item.ItemType==ListItemType.Footer)
        {
            StringBuilder strJs = new StringBuilder();
            strJs.Append("<script language='JavaScript'>\n");
            strJs.Append("var TotalNumName='" + TotalNumName + "';\n");
            strJs.Append("</script>\n");
            
            this.Page.ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "JavaScriptObj", strJs.ToString());
            // Replaces the footer total in column 6 with a read-only input, id SumNum, whose value
            // is that total.
            e.Item.Cells[6].Text = "<INPUT id='SumNum' class='InputNone' readOnly style='BACKGROUND-COLOR: transparent' type='text' size=8 value='" + e.Item.Cells[6].Text + "'>";


        }
    }


    #region Web Form Designer generated code
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: This call is required by the ASP.NET Web Form Designer.
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);

    }
    #endregion

    private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        Pd.DetailID = txSheetID.Value;
        // An empty fee box saves 0; any other text goes through double.Parse, which throws on
        // non-numeric input.
        Pd.ManFee = txManFee.Text == "" ? 0 : double.Parse(txManFee.Text);
        Pd.uptCalcSheetDetail();

        // Row quantities are read from the posted grid before the rebind below; rebinding first
        // would replace the typed values with the stored ones.
        upCalcDetail();

        KDataGrid1.ConnDs = Pd.GetDetailPages(txSheetID.Value);
        KDataGrid1.BindGrid();

        Tools.ShowMessage(KPopupWin1, "提示", "数据保存成功！", 300, 240);
        Response.Write("<script language=javascript>window.returnValue=1;</script>");
    }

    private void upCalcDetail()
    {
        foreach (DataGridItem DataGridItemTmp in KDataGrid1.Items)
        {
            if (DataGridItemTmp.Cells[0].Text != KDataGrid1.HideText)
            {
                Pd.CalcID = DataGridItemTmp.Cells[1].Text;
                TextBox txNumberEdit = (TextBox)DataGridItemTmp.FindControl("txNumberEdit");
                // Number is passed as a quoted SQL literal with single quotes doubled: "12"
                // becomes "'12'", and an empty box becomes a bare 0.
                Pd.Number = txNumberEdit.Text == "" ? "0" : "'" + txNumberEdit.Text.Replace("'", "''") + "'";
                Pd.uptCalcDetail();
            }
        }
    }

}
