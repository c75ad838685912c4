public partial class Produce_GetMaterialStatPrint {
    protected global::IXRIRA.WebComponents.kDataGrid KDataGrid1;
}
