using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
public partial class Produce_PdCalcEditPrint : PageBase
{
    Com.Beldador.Storage.TPdCalc pc = new Com.Beldador.Storage.TPdCalc();
    Com.Beldador.Storage.TPdCalcDetail pcd = new Com.Beldador.Storage.TPdCalcDetail();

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
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            this.txSheetID.Value = this.Request.QueryString["SheetID"];
            if (this.txSheetID.Value != null && this.txSheetID.Value != "")
            {
                labSheetName.Text = Com.Beldador.Storage.TGlobal.Name_PdCalc;
                this.lblPhone.Text = "联系电话：" + ZDClass.Database.COMPANYPHONE;
                this.lblCompanyName.Text += ZDClass.Database.COMPANYNAME;
                this.lblPrintTime.Text += System.DateTime.Now.ToString();
                pc.DataList(this.txSheetID.Value);
                this.txNO.Value = pc.SheetNo;
                this.imgBarCard.Src = "../BarCard.aspx?Card=" + pc.SheetNo;
                this.txSendWorkNo.Text = pc.GetSendWorkNo();
                this.txCName.Text = pc.GetClassName();
                this.txPNO.Text = pc.pNo;
                this.txTFee.Text = pc.ToManFee;
                this.txTableMan.Text = pc.TableMan;
                this.txTableDate.Text = pc.TableDate == "" ? "" : DateTime.Parse(pc.TableDate).ToString("yyyy-MM-dd");
                this.txCPerson.Text = pc.CheckPerson;
                this.txCDate.Text = pc.CheckDate == "" ? "" : DateTime.Parse(pc.CheckDate).ToString("yyyy-MM-dd");
                this.txMemo.Text = pc.Memo;
                this.KDataGrid1.ConnDs = pcd.GetDetailPages(txSheetID.Value);
                this.KDataGrid1.TotalField = "Number,Moneys";
                this.KDataGrid1.BindGrid();
            }
        }
    }
}

