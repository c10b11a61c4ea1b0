public partial class Admin_YX_SitModel_YX_Module {
    protected global::System.Web.UI.WebControls.DataGrid dg1;
    protected global::System.Web.UI.WebControls.TextBox YX_TempName;
    protected global::System.Web.UI.WebControls.TextBox YX_SkinDir;
}
