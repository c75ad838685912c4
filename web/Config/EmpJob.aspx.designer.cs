/// <summary>
/// Config_EmpJob 类
/// </summary>
/// <remarks>
/// 自动生成的类。
/// </remarks>
public partial class Config_EmpJob {
    /// <summary>
    /// BaseData1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::Config_BaseData BaseData1;
    
    /// <summary>
    /// Form1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
}
