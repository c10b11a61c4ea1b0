public partial class Admin_YX_Product_YX_Facturer {
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.Panel Panel2;
    protected global::System.Web.UI.WebControls.TextBox YX_fcname;
    protected global::System.Web.UI.WebControls.TextBox YX_fcaddr;
    protected global::System.Web.UI.WebControls.TextBox YX_fcurl;
    protected global::System.Web.UI.WebControls.TextBox YX_fclxs;
    protected global::System.Web.UI.WebControls.TextBox YX_fctel;
    protected global::System.Web.UI.WebControls.TextBox YX_fcemail;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea YX_fctxt;
    protected global::System.Web.UI.WebControls.CheckBox tj;
    protected global::System.Web.UI.WebControls.DataGrid dg1;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Label Label2;
    protected global::System.Web.UI.WebControls.HyperLink prev;
    protected global::System.Web.UI.WebControls.HyperLink start;
    protected global::System.Web.UI.WebControls.HyperLink next;
    protected global::System.Web.UI.WebControls.HyperLink max;
    protected global::System.Web.UI.WebControls.DropDownList iPage;
}
