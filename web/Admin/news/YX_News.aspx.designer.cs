public partial class Admin_news_YX_News {
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.TextBox CH2;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox CH14;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox CH16;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox CH15;
    protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox Checkbox2;
    protected global::System.Web.UI.HtmlControls.HtmlInputText imgUrl;
    protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
    protected global::System.Web.UI.WebControls.Panel Panel2;
    protected global::System.Web.UI.WebControls.DataGrid dg1;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Label Label2;
    protected global::System.Web.UI.WebControls.HyperLink start;
    protected global::System.Web.UI.WebControls.HyperLink prev;
    protected global::System.Web.UI.WebControls.HyperLink next;
    protected global::System.Web.UI.WebControls.HyperLink max;
    protected global::System.Web.UI.WebControls.DropDownList iPage;
    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
}
