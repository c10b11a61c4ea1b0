public partial class Admin_news_YX_EditClaas {
    protected global::System.Web.UI.WebControls.TextBox ClassName;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea content1;
    protected global::System.Web.UI.WebControls.TextBox Keys_Words;
    protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
}
