/*
 * Lists the materials needed by the production plan named in the query string, marks rows whose
 * required quantity is more than the current stock, and turns the plan into a purchase
 * application. On first load it fills in today's dates, the current employee, a new purchase
 * number and the company's department list. When the application is created, the purchase page
 * opens in a modal dialog.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using KP;
using ZDClass;
using Com.Beldador.Storage;

/// <summary>
/// 物料统计
/// </summary>
public partial class Produce_PdPlanStat : PageBase
{
    /// <summary>
    /// ppd gives the plan statistics, company and department data, and bb gives purchase numbers
    /// and ids.
    /// </summary>
    private TPdPlanDetail ppd = new TPdPlanDetail();
    private TBillOfBuy bb = new TBillOfBuy();

    protected override void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }
    private void InitializeComponent()
    {
        this.btnBuyApply.Click += new System.Web.UI.ImageClickEventHandler(this.btnBuyApply_Click);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
    }

    /// <summary>
    /// 系统加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            txSheetID.Value = Request.QueryString["SheetID"];
            lbTitle.Text = TGlobal.Name_PdPlanStat;

            this.txBuyDate.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
            this.txTableMan.Text = Session["EmpName"].ToString();

            this.txTableDate.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
            // The company id comes from the session's cEmpID, and BinDept uses it to limit the
            // department list.
            this.txCompID.Value = ppd.GetCompID(Session["cEmpID"].ToString()); //公司ID

            KDataGrid1.ConnDs = ppd.PlanStat(txSheetID.Value);
            KDataGrid1.TotalField = "Number"; //定义合计字段
            KDataGrid1.BindGrid();

            // A new purchase application number is produced for the current employee. It is
            // submitted later from txSheetNo.
            txSheetNo.Text = bb.GetNewNo(Session["EmpID"].ToString());
            BinDept();

        }
    }

    //绑定部门
    private void BinDept()
    {
        this.ddlDept.DataSource = ppd.DeptList(this.txCompID.Value); //公司ID
        this.ddlDept.DataTextField = "DeptName";
        this.ddlDept.DataValueField = "DeptID";
        this.ddlDept.DataBind();
    }
    /// <summary>
    /// 生成采购申请单
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnBuyApply_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // int.Parse throws if the plan id is empty or not numeric, and also if no department is
        // selected.
        int planID = int.Parse(this.txSheetID.Value);
        string buyNo = this.txSheetNo.Text;
        int checkerID = int.Parse(this.ddlDept.SelectedValue);

        // The selected department's value is passed as the checker id. The dialog opens only when
        // CreateBuyApply returns a positive result.
        if (ppd.CreateBuyApply(planID, buyNo, this.txBuyMan.Text, this.txTableMan.Text, checkerID) > 0)
        {
            string buyID = bb.GetBuyID(buyNo);
            string site = "'../Css/modalWin.htm?page=../Buy/BillOfBuy.aspx'";
            string opt = "'BillOfBuyEdit','dialogWidth:850px;dialogHeight:600px;center=yes;help:no;status:no'";
            ClientScript.RegisterStartupScript(GetType(), "dialog", "<script language='JavaScript'>window.showModalDialog(" + site + "," + opt + ");</script>");
        }
    }

    /// <summary>
    /// 表身数据绑定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        string ID = e.Item.Cells[0].Text;
        string ManHourID = e.Item.Cells[6].Text; //关联BOM Live
        string maxLeft = e.Item.Cells[7].Text; //库存现有数量
        string goodsType = e.Item.Cells[8].Text; //类型

        double bomLive = 0;
        double storage = 0;
        if (e.Item.ItemIndex != -1 && ID != KDataGrid1.HideText)
        {
            Label lbStorage = (Label)e.Item.FindControl("lbStorage");
            Label lblGoodsType = (Label)e.Item.FindControl("lblGoodsType");

            // The grid renders an empty cell as "&nbsp;", so an unconfigured material is
            // relabelled in place.
            if (ManHourID == "&nbsp;")
                e.Item.Cells[6].Text = "此物料未配置";
            // Only configured rows are parsed. For the others, both values stay 0, so they are
            // never flagged as short.
            if (e.Item.Cells[6].Text != "此物料未配置")
            {
                bomLive = Convert.ToDouble(ManHourID);
                storage = Convert.ToDouble(maxLeft);
            }
                


            // For example, a requirement of 120 against a stock of 80 marks the row in red as
            // short of stock.
            if (bomLive > storage)
            {
                lbStorage.Text = "库存不足";
                lbStorage.ForeColor = Color.Red;
            }
            // The type codes 0, 1 and 3 get labels. Any other code leaves the label unchanged.
            switch (goodsType)
            {
                case "0": //原料
                    lblGoodsType.Text = "原料";
                    break;
                case "1": //半成品
                    lblGoodsType.Text = "半成品";
                    break;
                case "3": //配件
                    lblGoodsType.Text = "配件";
                    lblGoodsType.ForeColor = Color.Violet;
                    break;
            }


            e.Item.Attributes.Add("onClick", "OnGridFoucsClick(this);");

        }
    }

}
