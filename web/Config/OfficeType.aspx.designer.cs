public partial class Config_OfficeType {
    protected global::Config_BaseDataTree BaseDataTree1;
}
