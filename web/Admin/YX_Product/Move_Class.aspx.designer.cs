public partial class Admin_YX_Product_Move_Class {
    protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
}
