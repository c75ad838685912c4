public partial class Config_PowerGroup {
    protected global::Config_BaseData BaseData1;
}
