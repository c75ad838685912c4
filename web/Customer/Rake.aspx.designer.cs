public partial class Customer_Rake {
    protected global::Com.Beldador.Control.Customer_SetAdd SetAdd1;
}
