public partial class Admin_YX_Product_YX_UpFile3 {
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
}
