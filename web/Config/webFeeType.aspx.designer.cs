public partial class Config_webFeeType {
    protected global::Config_BaseData BaseData1;
}
