using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public partial class Customer_CustHelp : PageBase
{
    #region 私有变量
    TAfterService TSList;
    protected string WhereStr = "";
    #endregion

    /// <summary>
    /// 分页
    /// </summary>
    private void anpService_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        anpService.CurrentPageIndex = e.NewPageIndex;
        ServiceBind(e.NewPageIndex);
    }

    private void dgService_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            TGlobal.DataGridBindMouseEvent(e, "javascript:fnOpenModWinM('../js/modalWin.htm?page=../Customer/SelledHelpShow.aspx?ServiceID=" + dgService.DataKeys[e.Item.ItemIndex].ToString() + "','ServoceMod')");
        }
    }

   

    #region Web 窗体设计器生成的代码
    protected override void OnInit(EventArgs e)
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
        this.dgService.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgService_ItemDataBound);
        this.anpService.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.anpService_PageChanged);
    }

    #endregion

    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.btnClose.Attributes.Add("onclick", "window.close();");
            if (Request.Params["CutID"] != null)
            {
                CustInfo1.BgColor = "H";
                CustInfo1.CutID = HttpUtility.HtmlEncode(Request.Params["CutID"].ToString());
                WhereMethod();
                ServiceBind(1);
            }
        }
    }

    //显示服务列表
    private void ServiceBind(int iCurPage)
    {
        int iTotalDiscRecordNum = 0;
        int iTotalDiscPageNum = 1;
        WhereStr = this.ViewState["WhereStr"].ToString();

        TSList = new TAfterService();
        anpService.PageSize = TGlobal.PAGESIZE;
        DataSet ds = TSList.GetCustList(WhereStr, iCurPage, anpService.PageSize, out iTotalDiscRecordNum, out iTotalDiscPageNum);
        dgService.DataSource = ds;
        dgService.DataBind();

        anpService.RecordCount = iTotalDiscRecordNum;
    }

    private void WhereMethod()
    {
        WhereStr = "1=1";
        if (Request.Params["CutID"] != null)
        {
            int custId;
            int.TryParse(Request.Params["CutID"].ToString(), out custId);
            WhereStr = WhereStr + " and CustomerID=" + custId;
        }
        this.ViewState["WhereStr"] = WhereStr;
    }
}
