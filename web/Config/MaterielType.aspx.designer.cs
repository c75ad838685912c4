public partial class Config_MaterielType {
    protected global::Config_BaseDataTree BaseDataTree1;
}
