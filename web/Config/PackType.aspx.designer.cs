/// <summary>
/// Config_PackType 类
/// </summary>
/// <remarks>
/// 自动生成的类。
/// </remarks>
public partial class Config_PackType {
    /// <summary>
    /// BaseDataTree1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::Config_BaseDataTree BaseDataTree1;
    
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
