public partial class Config_PackSpec {
    protected global::Config_ProcBaseData ProcBaseData1;
}
