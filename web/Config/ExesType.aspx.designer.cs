public partial class Config_ExesType {
    protected global::Config_BaseDataTree BaseDataTree1;
}
