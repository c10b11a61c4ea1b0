public partial class Admin_YX_Product_Edit_Num {
    protected global::System.Web.UI.WebControls.TextBox Edit_Num;
}
