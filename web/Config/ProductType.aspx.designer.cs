public partial class Config_ProductType {
    protected global::Config_BaseDataTree BaseDataTree1;
}
