public partial class Admin_YX_Product_YX_editprosx {
    protected global::System.Web.UI.WebControls.TextBox TextBox1;
    protected global::Admin_prosx_list prosx1;
    protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
    protected global::System.Web.UI.WebControls.HiddenField HiddenField2;
}
