public partial class Buy_BillOfBuyEdit {
    
    /// <summary>
    /// BillOfBuyEdit1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件中移到代码隐藏文件中。
    /// </remarks>
    protected global::Buy_ASCX_BillOfBuyEdit BillOfBuyEdit1;
    
    /// <summary>
    /// Form1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件中移到代码隐藏文件中。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
}
