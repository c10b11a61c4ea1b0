public partial class Admin_YX_Product_YX_prosx {
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.Panel Panel2;
    protected global::Admin_Class_list Class_list1;
    protected global::Admin_prosx_list prosx1;
    protected global::System.Web.UI.WebControls.TextBox TextBox1;
}
