public partial class Admin_YX_Product_YX_AddClass {
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.Panel Panel2;
    protected global::System.Web.UI.WebControls.TextBox ClassName;
    protected global::System.Web.UI.WebControls.TextBox Keys_Words;
    protected global::System.Web.UI.WebControls.TextBox YX_Cs;
    protected global::System.Web.UI.WebControls.DataGrid dg1;
}
