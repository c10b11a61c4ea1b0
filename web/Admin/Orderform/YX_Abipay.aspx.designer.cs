public partial class Admin_Orderform_YX_Abipay {
    protected global::System.Web.UI.WebControls.TextBox paykey;
    protected global::System.Web.UI.WebControls.TextBox paypartner;
}
