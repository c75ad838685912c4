public partial class Customer_Task {
    protected global::Customer.Customer_TaskAdd TaskAdd1;
}
