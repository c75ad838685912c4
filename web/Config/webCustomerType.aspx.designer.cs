public partial class Config_webCustomerType {
    protected global::Config_BaseData BaseData1;
}
