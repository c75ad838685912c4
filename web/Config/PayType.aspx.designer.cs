public partial class Config_PayType {
    protected global::Config_BaseDataTree BaseDataTree1;
}
