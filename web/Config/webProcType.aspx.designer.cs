public partial class Config_webProcType {
    protected global::Config_BaseData BaseData1;
}
