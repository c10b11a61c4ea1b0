public partial class Admin_YX_SystemMaster {
    protected global::System.Web.UI.WebControls.DataGrid dg1;
    protected global::System.Web.UI.WebControls.TextBox YX_AdminUser;
    protected global::System.Web.UI.WebControls.TextBox YX_Pwd;
}
