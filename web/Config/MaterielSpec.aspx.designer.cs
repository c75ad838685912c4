public partial class Config_MaterielSpec {
    protected global::Config_ProcBaseData ProcBaseData1;
}
