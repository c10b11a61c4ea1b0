public partial class Admin_Orderform_Yx_OrderSearch {
    protected global::System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.TextBox orderno;
    protected global::System.Web.UI.WebControls.Panel Panel2;
    protected global::System.Web.UI.WebControls.TextBox orderdate;
    protected global::System.Web.UI.WebControls.Calendar Calendar1;
    protected global::System.Web.UI.WebControls.TextBox orderdateend;
    protected global::System.Web.UI.WebControls.Calendar Calendar2;
    protected global::System.Web.UI.WebControls.Label Label1;
}
