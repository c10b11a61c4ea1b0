public partial class Admin_YX_Product_YX_Upfile {
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
}
