/*
 * Lists all check-in reports, newest check-in first, and makes each grid row call the client
 * function ReportDetail with that row's report ID.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ZDClass;
using Com.Beldador.Storage;
using CustomControls;

public partial class Count_ASCX_CheckinReportList : UserControlBase
{
    private void Page_Load(object sender, EventArgs e)
    {
        ListReport();
    }

    protected override void OnInit(EventArgs e)
    {
        // The rights check runs before the handlers are wired and before base initialization.
        TGlobal.CheckRight(this.Page, 17006, "Q", "");
        InitializeComponent();
        base.OnInit(e);

        miClose.Attributes.Add("onclick", "window.close()");
    }

    #region Web 窗体设计器生成的代码

    private void InitializeComponent()
    {
        this.dgProOfSell.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgProOfSell_ItemDataBound);
    }

    #endregion
    private void ListReport()
    {
        // The class name column comes from a database function on ProClassID, whose name is
        // qualified by TGlobal.GetDBFuncFullName. The reader is bound directly, then closed along
        // with the shared connection.
        SqlDataReader Dr = DBClass.Query("select CheckinReportID,CheckinDate," + TGlobal.GetDBFuncFullName("fnGeClassName(ProClassID)") + "ProClassNAME,BeginDate,EndDate from " +
                                           " tCheckinReport order by CheckinDate Desc");
        this.dgProOfSell.DataSource = Dr;
        this.dgProOfSell.DataBind();
        Dr.Close();
        DBClass.CloseConnection();
    }
    private void dgProOfSell_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        // Header, footer and other rows get no click script; DataKeys is indexed by ItemIndex,
        // which counts only data rows.
        if (e.Item.ItemType.Equals(ListItemType.Item) || e.Item.ItemType.Equals(ListItemType.AlternatingItem))//查找项或者交替项
        {
            TGlobal.DataGridBindMouseEvent(e, "ReportDetail(" + this.dgProOfSell.DataKeys[e.Item.ItemIndex].ToString() + ");");
        }
    }
}
