public partial class Config_MidProcType {
    protected global::Config_BaseDataTree BaseDataTree1;
}
