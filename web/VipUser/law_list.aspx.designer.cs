public partial class VipUser_law_list {
    protected global::System.Web.UI.WebControls.Panel Panel1;
    protected global::System.Web.UI.WebControls.DataGrid DataGrid1;
    protected global::Standny.WebControls.WebPager WebPager1;
    protected global::System.Web.UI.WebControls.Panel Panel2;
    protected global::System.Web.UI.WebControls.DataGrid DataGrid2;
    protected global::Standny.WebControls.WebPager WebPager2;
    protected global::System.Web.UI.WebControls.Panel Panel3;
    protected global::System.Web.UI.WebControls.DataGrid DataGrid3;
    protected global::Standny.WebControls.WebPager WebPager3;
    protected global::System.Web.UI.WebControls.Panel Panel4;
    protected global::System.Web.UI.WebControls.DataGrid DataGrid4;
    protected global::Standny.WebControls.WebPager WebPager4;
}
