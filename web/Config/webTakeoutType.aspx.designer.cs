public partial class Config_webTakeoutType {
    protected global::Config_BaseData BaseData1;
}
