using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
public partial class Produce_PdMainPlanViewPrint : PageBase
{
    #region 初始化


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

    private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        #region
        string tHideText = e.Item.Cells[0].Text;
        string strPlanType = e.Item.Cells[7].Text;
        string PlanType = e.Item.Cells[2].Text;
        if (e.Item.ItemIndex != -1 && tHideText != KDataGrid1.HideText)
        {
            Label labStatus = (Label)e.Item.FindControl("lblStatus");
            Label labStatusType = (Label)e.Item.FindControl("lblPlanType");
            switch (strPlanType)
            {
                case "1":
                    labStatus.Text = "已审核";
                    break;
                case "2":
                    labStatus.Text = "已完成";
                    labStatus.ForeColor = System.Drawing.Color.Blue;
                    break;
            }
            switch (PlanType)
            {
                case "0":
                    labStatusType.Text = "年计划";
                    break;
                case "1":
                    labStatusType.Text = "季计划";
                    break;
                case "2":
                    labStatusType.Text = "月计划";
                    break;
            }
        }
        #endregion
    }
    #endregion

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            labSheetName.Text = Com.Beldador.Storage.TGlobal.Name_PdMainPlan;
            this.lblPhone.Text = "联系电话：" + ZDClass.Database.COMPANYPHONE;
            this.lblCompanyName.Text += ZDClass.Database.COMPANYNAME;
            this.lblPrintTime.Text += System.DateTime.Now.ToString();
            this.KDataGrid1.ConnDs = Com.Beldador.Storage.TPdMainPlan.Dsprint;
            this.KDataGrid1.TotalField = "TotalMoney";
            this.KDataGrid1.BindGrid();
        }
    }
}

