/// <summary>
/// sellBack_SellBackEdit 类
/// </summary>
/// <remarks>
/// 自动生成的类。
/// </remarks>
public partial class sellBack_SellBackEdit {
    /// <summary>
    /// lblCaption 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblCaption;
    
    /// <summary>
    /// lblStatus 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblStatus;
    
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
    /// txSellBackID 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txSellBackID;
    
    /// <summary>
    /// txStatus 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txStatus;
    
    /// <summary>
    /// txSellBackNo 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txSellBackNo;
    
    /// <summary>
    /// ddlCustomer 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList ddlCustomer;
    
    /// <summary>
    /// txAreaID 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txAreaID;
    
    /// <summary>
    /// txLinkMan 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txLinkMan;
    
    /// <summary>
    /// txTel 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txTel;
    
    /// <summary>
    /// txMobile 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txMobile;
    
    /// <summary>
    /// txAddress 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txAddress;
    
    /// <summary>
    /// dpSellBackDate 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::CustomControls.DatePicker dpSellBackDate;
    
    /// <summary>
    /// txFactoryDeputy 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txFactoryDeputy;
    
    /// <summary>
    /// txMemo 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txMemo;
    
    /// <summary>
    /// ddlGatherType 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.DropDownList ddlGatherType;
    
    /// <summary>
    /// DgBillList 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.DataGrid DgBillList;
    
    /// <summary>
    /// btnAddPro 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnAddPro;
    
    /// <summary>
    /// txProList 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txProList;
    
    /// <summary>
    /// txReturn 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txReturn;
    
    /// <summary>
    /// imgCheck 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Image imgCheck;
    
    /// <summary>
    /// miSave 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::xImageButton.MouseImage miSave;
    
    /// <summary>
    /// miCheck 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::xImageButton.MouseImage miCheck;
    
    /// <summary>
    /// miDelete 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::xImageButton.MouseImage miDelete;
    
    /// <summary>
    /// miPrint 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::xImageButton.MouseImage miPrint;
    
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
