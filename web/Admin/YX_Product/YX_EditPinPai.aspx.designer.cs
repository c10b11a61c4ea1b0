public partial class Admin_YX_Product_YX_EditPinPai {
    protected global::System.Web.UI.WebControls.TextBox TextBox1;
    protected global::System.Web.UI.WebControls.TextBox TextBox2;
    protected global::System.Web.UI.WebControls.TextBox imgUrl;
    protected global::System.Web.UI.WebControls.RadioButton RadioButton1;
    protected global::System.Web.UI.WebControls.RadioButton RadioButton2;
    protected global::Admin_pinpaiClass_list pinpaiClass1;
    protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
}
