public partial class Vipuser_Vipuseryz {
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.TextBox sName;
    protected global::System.Web.UI.WebControls.FileUpload photo;
    protected global::System.Web.UI.WebControls.Panel Panel2;
}
