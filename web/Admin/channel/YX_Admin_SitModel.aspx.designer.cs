public partial class Admin_channel_YX_Admin_SitModel {
    protected global::System.Web.UI.WebControls.DataGrid dg1;
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.Label YX_ModelName;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea YX_ModelContent;
}
