public partial class Admin_YX_Product_YX_Edit {
    protected global::System.Web.UI.WebControls.TextBox YX_fcname;
    protected global::System.Web.UI.WebControls.TextBox YX_fcaddr;
    protected global::System.Web.UI.WebControls.TextBox YX_fcurl;
    protected global::System.Web.UI.WebControls.TextBox YX_fclxs;
    protected global::System.Web.UI.WebControls.TextBox YX_fctel;
    protected global::System.Web.UI.WebControls.TextBox YX_fcemail;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea YX_fctxt;
    protected global::System.Web.UI.WebControls.CheckBox tj;
}
