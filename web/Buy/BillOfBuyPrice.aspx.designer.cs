public partial class Buy_BillOfBuyPrice {
    
    /// <summary>
    /// inputTemp 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件中移到代码隐藏文件中。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden inputTemp;
    
    /// <summary>
    /// labSheetName 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件中移到代码隐藏文件中。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label labSheetName;
    
    /// <summary>
    /// txGoodsCode 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件中移到代码隐藏文件中。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txGoodsCode;
    
    /// <summary>
    /// btnSelect 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件中移到代码隐藏文件中。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSelect;
    
    /// <summary>
    /// tbSerch 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件中移到代码隐藏文件中。
    /// </remarks>
    protected global::System.Web.UI.WebControls.ImageButton tbSerch;
    
    /// <summary>
    /// KDataGrid1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件中移到代码隐藏文件中。
    /// </remarks>
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
    
    /// <summary>
    /// KPopupWin1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件中移到代码隐藏文件中。
    /// </remarks>
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    
    /// <summary>
    /// Form1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件中移到代码隐藏文件中。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
}
