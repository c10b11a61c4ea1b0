public partial class Admin_YX_Product_Edit_ziduan {
    protected global::System.Web.UI.HtmlControls.HtmlInputText zdname;
    protected global::System.Web.UI.HtmlControls.HtmlInputText zd1;
    protected global::System.Web.UI.HtmlControls.HtmlInputText zd2;
    protected global::System.Web.UI.HtmlControls.HtmlInputText zd3;
    protected global::System.Web.UI.HtmlControls.HtmlInputText zd4;
    protected global::System.Web.UI.HtmlControls.HtmlInputText zd5;
    protected global::System.Web.UI.HtmlControls.HtmlInputText zd6;
    protected global::System.Web.UI.HtmlControls.HtmlInputText zd7;
    protected global::System.Web.UI.HtmlControls.HtmlInputText zd8;
    protected global::System.Web.UI.HtmlControls.HtmlInputText zd9;
    protected global::System.Web.UI.HtmlControls.HtmlInputText zd10;
}
