public partial class Buy_BillOfBuyPriceStat {
    
    /// <summary>
    /// txTemp 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件中移到代码隐藏文件中。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txTemp;
    
    /// <summary>
    /// txGoods 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件中移到代码隐藏文件中。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txGoods;
    
    /// <summary>
    /// XImaQxBtn 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件中移到代码隐藏文件中。
    /// </remarks>
    protected global::IXRIRA.WebComponents.xMouseImage XImaQxBtn;
    
    /// <summary>
    /// XImaZxBtn 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件中移到代码隐藏文件中。
    /// </remarks>
    protected global::IXRIRA.WebComponents.xMouseImage XImaZxBtn;
    
    /// <summary>
    /// XImaYbBtn 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件中移到代码隐藏文件中。
    /// </remarks>
    protected global::IXRIRA.WebComponents.xMouseImage XImaYbBtn;
    
    /// <summary>
    /// C1WebChart1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件中移到代码隐藏文件中。
    /// </remarks>
    protected global::C1.Web.C1WebChart.C1WebChart C1WebChart1;
    
    /// <summary>
    /// Form1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件中移到代码隐藏文件中。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
}
