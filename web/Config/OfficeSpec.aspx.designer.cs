public partial class Config_OfficeSpec {
    protected global::Config_ProcBaseData ProcBaseData1;
}
