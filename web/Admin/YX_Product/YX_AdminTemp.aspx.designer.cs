public partial class Admin_YX_Product_YX_AdminTemp {
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.Panel Panel2;
    protected global::System.Web.UI.WebControls.TextBox TextBox1;
    protected global::System.Web.UI.WebControls.TextBox TextBox2;
    protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
    protected global::System.Web.UI.WebControls.DataGrid dg1;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Label Label2;
    protected global::System.Web.UI.WebControls.HyperLink prev;
    protected global::System.Web.UI.WebControls.HyperLink start;
    protected global::System.Web.UI.WebControls.HyperLink next;
    protected global::System.Web.UI.WebControls.HyperLink max;
    protected global::System.Web.UI.WebControls.DropDownList iPage;
}
