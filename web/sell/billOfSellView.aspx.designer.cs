/// <summary>
/// sell_billOfSellView 类
/// </summary>
/// <remarks>
/// 自动生成的类。
/// </remarks>
public partial class sell_billOfSellView {
    /// <summary>
    /// lblCaption 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblCaption;
    
    /// <summary>
    /// lblBillNo 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblBillNo;
    
    /// <summary>
    /// lblStatus 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblStatus;
    
    /// <summary>
    /// lblCancelStatus 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblCancelStatus;
    
    /// <summary>
    /// lblCustomerName 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblCustomerName;
    
    /// <summary>
    /// lblTel 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblTel;
    
    /// <summary>
    /// lblAddress 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblAddress;
    
    /// <summary>
    /// lblSellDate 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblSellDate;
    
    /// <summary>
    /// lblSeller 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblSeller;
    
    /// <summary>
    /// lblDept 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblDept;
    
    /// <summary>
    /// lblGatherType 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblGatherType;
    
    /// <summary>
    /// lblOrderNo 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblOrderNo;
    
    /// <summary>
    /// lblWriteMan 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblWriteMan;
    
    /// <summary>
    /// lblCheckMan 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblCheckMan;
    
    /// <summary>
    /// lblAllMoney 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblAllMoney;
    
    /// <summary>
    /// lblFactAllMoney 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblFactAllMoney;
    
    /// <summary>
    /// lblCountAllMoney 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblCountAllMoney;
    
    /// <summary>
    /// lblPayMoney 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblPayMoney;
    
    /// <summary>
    /// lblMemo 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblMemo;
    
    /// <summary>
    /// imgCheck 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Image imgCheck;
    
    /// <summary>
    /// txBillID 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txBillID;
    
    /// <summary>
    /// txStatus 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txStatus;
    
    /// <summary>
    /// txCancelStatus 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txCancelStatus;
    
    /// <summary>
    /// txReturn 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txReturn;
    
    /// <summary>
    /// DgBillList 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.DataGrid DgBillList;
    
    /// <summary>
    /// DgCancelList 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.DataGrid DgCancelList;
    
    /// <summary>
    /// ddlStoreHouse 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList ddlStoreHouse;
    
    /// <summary>
    /// ddlGatherType 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList ddlGatherType;
    
    /// <summary>
    /// plCheck 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Panel plCheck;
    
    /// <summary>
    /// plBack 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Panel plBack;
    
    /// <summary>
    /// miCheck 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::xImageButton.MouseImage miCheck;
    
    /// <summary>
    /// miApplyBack 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::xImageButton.MouseImage miApplyBack;
    
    /// <summary>
    /// miCheckBack 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::xImageButton.MouseImage miCheckBack;
    
    /// <summary>
    /// miPrint 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::xImageButton.MouseImage miPrint;
    
    /// <summary>
    /// miPrintBack 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::xImageButton.MouseImage miPrintBack;
    
    /// <summary>
    /// miClose 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::xImageButton.MouseImage miClose;
    
    /// <summary>
    /// Form1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
}
