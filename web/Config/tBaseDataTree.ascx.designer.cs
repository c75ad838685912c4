/// <summary>
/// Config_tBaseDataTree 类
/// </summary>
/// <remarks>
/// 自动生成的类。
/// </remarks>
public partial class Config_tBaseDataTree {
    
    /// <summary>
    /// Label2 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label2;
    
    /// <summary>
    /// TreeView1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::Config_TreeView TreeView1;
    
    /// <summary>
    /// Label1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label1;
    
    /// <summary>
    /// Label3 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label Label3;
    
    /// <summary>
    /// TxtPid 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox TxtPid;
    
    /// <summary>
    /// TxtmValue 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox TxtmValue;
    
    /// <summary>
    /// IButAdd 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.ImageButton IButAdd;
    
    /// <summary>
    /// IButSave 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.ImageButton IButSave;
    
    /// <summary>
    /// IButDel 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.WebControls.ImageButton IButDel;
}
