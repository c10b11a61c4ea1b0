public partial class Admin_channel_YX_News {
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.TextBox CH2;
    protected global::System.Web.UI.WebControls.DropDownList classroot;
    protected global::System.Web.UI.WebControls.CheckBox CH14;
    protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
    protected global::System.Web.UI.WebControls.Panel Panel2;
    protected global::System.Web.UI.WebControls.DataGrid dg1;
}
