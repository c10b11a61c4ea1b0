public partial class Admin_YX_SitModel_YX_Amin_CMS {
    protected global::System.Web.UI.WebControls.DataGrid dg1;
    protected global::System.Web.UI.WebControls.TextBox YX_LabelName;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea YX_LabelContent;
    protected global::System.Web.UI.WebControls.Button Button1;
}
