public partial class Admin_Admin_Btm {
    protected global::System.Web.UI.WebControls.Label Lab_time;
}
