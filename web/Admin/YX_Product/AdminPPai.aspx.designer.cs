public partial class Admin_YX_Product_AdminPPai {
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.Panel Panel2;
    protected global::System.Web.UI.WebControls.TextBox TextBox1;
    protected global::Admin_pinpaiClass_list pinpaiClass1;
    protected global::System.Web.UI.WebControls.TextBox imgUrl;
    protected global::System.Web.UI.WebControls.RadioButton RadioButton1;
    protected global::System.Web.UI.WebControls.RadioButton RadioButton2;
    protected global::System.Web.UI.WebControls.TextBox TextBox2;
    protected global::System.Web.UI.WebControls.DataGrid dg1;
}
