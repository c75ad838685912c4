public partial class Config_webTranType {
    protected global::Config_BaseData BaseData1;
}
