public partial class Config_EmpType {
    protected global::Config_BaseData BaseData1;
}
