using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
public partial class Produce_PdPlanEditPrint : PageBase
{
    Com.Beldador.Storage.TPdPlan pp = new Com.Beldador.Storage.TPdPlan();
    Com.Beldador.Storage.TPdPlanDetail ppd = new Com.Beldador.Storage.TPdPlanDetail();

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

    }
    #endregion

    #endregion


    /// <summary>
    /// 绑定订单编号
    /// </summary>
    /// <param name="IDs"></param>
    private void BinOrderNos(string IDs)
    {
        this.ddlOrderNo.DataSource = pp.GetOrderNos(IDs);
        this.ddlOrderNo.DataTextField = "OrderNO";
        this.ddlOrderNo.DataValueField = "OrderID";
        this.ddlOrderNo.DataBind();
    }

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            this.txSheetID.Value = this.Request.QueryString["SheetID"];
            if (this.txSheetID.Value != null && this.txSheetID.Value != "")
            {
                labSheetName.Text = Com.Beldador.Storage.TGlobal.Name_PdPlan;
                this.lblPhone.Text = "联系电话：" + ZDClass.Database.COMPANYPHONE;
                this.lblCompanyName.Text += ZDClass.Database.COMPANYNAME;
                this.lblPrintTime.Text += System.DateTime.Now.ToString();
                pp.DataList(this.txSheetID.Value);
                this.txSheetNo.Text = pp.SheetNo;
                this.imgBarCard.Src = "../BarCard.aspx?Card=" + pp.SheetNo;
                if (pp.OrderIDs != "")
                {
                    BinOrderNos(pp.OrderIDs);
                }
                else
                {
                    this.ddlOrderNo.Items.Add("非订单生产请求");
                }
                this.txDeptName.Text = pp.GetDeptName();
                this.txStartTime.Text = pp.StartWorkTime == "" ? "" : DateTime.Parse(pp.StartWorkTime).ToString("yyyy-MM-dd");
                this.txEndTime.Text = pp.FinishWorkTime == "" ? "" : DateTime.Parse(pp.FinishWorkTime).ToString("yyyy-MM-dd");
                this.txPNO.Text = pp.PNO;
                this.txToMoney.Text = pp.TotalMoney;
                this.txMemo.Text = pp.Memo;
                this.txCheckPerson.Text = pp.CheckPerson;
                this.txWritePerson.Text = pp.CreatTablePerson;
                this.txCheckTime.Text = pp.CheckDate == "" ? "" : DateTime.Parse(pp.CheckDate).ToString("yyyy-MM-dd");
                this.txWriteTime.Text = pp.RecordTime == "" ? "" : DateTime.Parse(pp.RecordTime).ToString("yyyy-MM-dd");
                this.KDataGrid1.ConnDs = ppd.GetDetailPages(txSheetID.Value);
                this.KDataGrid1.TotalField = "Number";
                this.KDataGrid1.BindGrid();
            }
        }
    }
}

