/// <summary>
/// Config_tArea 类
/// </summary>
/// <remarks>
/// 自动生成的类。
/// </remarks>
public partial class Config_tArea {
    
    /// <summary>
    /// btnAdd 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::xImageButton.MouseImage btnAdd;
    
    /// <summary>
    /// imbDel 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::xImageButton.MouseImage imbDel;
    
    /// <summary>
    /// btnClose 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::xImageButton.MouseImage btnClose;
    
    /// <summary>
    /// TreeView1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::Config_TreeView TreeView1;
    
    /// <summary>
    /// Form1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
}
