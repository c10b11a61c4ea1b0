public partial class VipUser_selling_commodity {
    protected global::Check_user top_vip1;
    protected global::System.Web.UI.WebControls.DataGrid dg1;
    protected global::Standny.WebControls.WebPager WebPager1;
}
