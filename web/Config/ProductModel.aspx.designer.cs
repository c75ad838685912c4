/// <summary>
/// Config_ProductModel 类
/// </summary>
/// <remarks>
/// 自动生成的类。
/// </remarks>
public partial class Config_ProductModel {
    /// <summary>
    /// ProcBaseData1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::Config_ProcBaseData ProcBaseData1;
    
    /// <summary>
    /// KPopupWin1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::IXRIRA.WebComponents.kPopupWin KPopupWin1;
    
    /// <summary>
    /// Form1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
}
