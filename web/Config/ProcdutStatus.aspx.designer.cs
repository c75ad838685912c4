public partial class Config_ProcdutStatus {
    protected global::Config_BaseData BaseData1;
}
