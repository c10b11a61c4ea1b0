public partial class Admin_YX_Product_YX_EditLp {
    protected global::System.Web.UI.WebControls.TextBox t1;
    protected global::System.Web.UI.WebControls.TextBox t3;
    protected global::System.Web.UI.WebControls.TextBox t4;
    protected global::System.Web.UI.WebControls.TextBox t5;
    protected global::System.Web.UI.HtmlControls.HtmlInputText imgUrl2;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea content1;
}
