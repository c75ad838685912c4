public partial class Config_webPutinType {
    protected global::Config_BaseData BaseData1;
}
