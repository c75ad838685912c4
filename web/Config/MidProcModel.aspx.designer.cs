public partial class Config_MidProcModel {
    protected global::Config_ProcBaseData ProcBaseData1;
}
