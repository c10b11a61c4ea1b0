public partial class Admin_YX_Product_YX_Edit_Pro {
    protected global::System.Web.UI.WebControls.CheckBox CH14;
    protected global::System.Web.UI.WebControls.CheckBox CH15;
    protected global::System.Web.UI.WebControls.CheckBox CH16;
    protected global::System.Web.UI.WebControls.CheckBox CH17;
}
