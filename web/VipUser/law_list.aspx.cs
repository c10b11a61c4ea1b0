/*
 * Shows complaint records from yx_ts in four grids, each in its own panel, with a pager for each
 * grid. Page_Load binds every grid and then pages it through Pager.Paging with the same field
 * list. The four link buttons each show one panel and hide the other three. Each pager handler
 * stores the new page index and pages its own grid again. Deleting from the first grid removes a
 * row only when its yx_userid matches the member id in the login cookie.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient ;
using Standny.WebControls;

public partial class VipUser_law_list : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();
            // The key field lets the delete handler read a row's yx_id from DataKeys.
            DataGrid1.DataKeyField = "yx_id";

            // Each reader is closed right after binding so the next Re_dr call can run on the same
            // object.
            DataGrid1.DataSource = Exsql.Re_dr("select * from yx_ts");
            DataGrid1.DataBind();
            Exsql.Close();
            DataGrid2.DataSource = Exsql.Re_dr("select * from yx_ts");
            DataGrid2.DataBind();
            Exsql.Close();
            DataGrid3.DataSource = Exsql.Re_dr("select * from yx_ts");
            DataGrid3.DataBind();
            Exsql.Close();
            DataGrid4.DataSource = Exsql.Re_dr("select * from yx_ts");
            DataGrid4.DataBind();
            Exsql.Close();

            string field = "yx_id,yx_userid,yx_proid,yx_tsuserid,yx_tscontent,yx_tszt,yx_tstype,yx_tsjg,yx_tsdate";
            // Pager.Paging is passed the table, the key and sort column, the page size, the
            // current index and the field list, and it binds the grid for that page.
            Pager.Paging(DataGrid1, WebPager1, "YX_ts", "yx_id", 0, "yx_id", "", WebPager1.PageSize, WebPager1.CurrentPageIndex, field);
            Pager.Paging(DataGrid2, WebPager2, "yx_ts", "yx_id", 0, "yx_id", "", WebPager2.PageSize, WebPager2.CurrentPageIndex, field);
            Pager.Paging(DataGrid3, WebPager3, "YX_ts", "yx_id", 0, "yx_id", "", WebPager1.PageSize, WebPager1.CurrentPageIndex, field);
            Pager.Paging(DataGrid4, WebPager4, "YX_ts", "yx_id", 0, "yx_id", "", WebPager1.PageSize, WebPager1.CurrentPageIndex, field);
        }
    }
    /// <summary>
    /// Each link button shows its own panel and hides the other three, so only one grid is visible
    /// at a time.
    /// </summary>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
      
        Panel1.Visible = true;
        Panel2.Visible = false;
        Panel3.Visible = false;
        Panel4.Visible = false;

    }
    protected void LinkButton2_Click(object sender, EventArgs e)
    {
        
        Panel2.Visible = true;
        Panel1.Visible = false;
        Panel3.Visible = false;
        Panel4.Visible = false;
     

    }
    protected void LinkButton3_Click(object sender, EventArgs e)
    {
        
        Panel4.Visible = false;
        Panel1.Visible = false ;
        Panel2.Visible = false;
        Panel3.Visible = true;
    }
    protected void LinkButton4_Click(object sender, EventArgs e)
    {
        Panel3.Visible = false;
        Panel4.Visible = true;
        Panel1.Visible = false;
        Panel2.Visible = false;
    }


    protected void WebPager1_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
    {


        ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();
        // The new index is stored before paging so that Pager.Paging fetches the requested page.
        WebPager1.CurrentPageIndex = e.NewPageIndex;
        DataGrid1.DataSource = Exsql.Re_dr("select * from yx_ts");
        DataGrid1.DataBind();
        Exsql.Close();
        string field = "yx_id,yx_userid,yx_proid,yx_tsuserid,yx_tscontent,yx_tszt,yx_tstype,yx_tsjg,yx_tsdate";
        Pager.Paging(DataGrid1, WebPager1, "YX_ts", "yx_id", 0, "yx_id", "", WebPager1.PageSize, WebPager1.CurrentPageIndex, field);
    }
    protected void WebPager2_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
    {

        WebPager2.CurrentPageIndex = e.NewPageIndex;
        string field = "yx_id,yx_userid,yx_proid,yx_tsuserid,yx_tscontent,yx_tszt,yx_tstype,yx_tsjg,yx_tsdate";
        Pager.Paging(DataGrid2, WebPager2, "YX_ts", "yx_id", 0, "yx_id", "", WebPager2.PageSize, WebPager2.CurrentPageIndex, field);
    }
    protected void WebPager3_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
    {

        WebPager3.CurrentPageIndex = e.NewPageIndex;
        string field = "yx_id,yx_userid,yx_proid,yx_tsuserid,yx_tscontent,yx_tszt,yx_tstype,yx_tsjg,yx_tsdate";
        Pager.Paging(DataGrid3, WebPager3, "YX_ts", "yx_id", 0, "yx_id", "", WebPager3.PageSize, WebPager3.CurrentPageIndex, field);
    }

    protected void WebPager4_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
    {

        WebPager4.CurrentPageIndex = e.NewPageIndex;
        string field = "yx_id,yx_userid,yx_proid,yx_tsuserid,yx_tscontent,yx_tszt,yx_tstype,yx_tsjg,yx_tsdate";
        Pager.Paging(DataGrid4, WebPager4, "YX_ts", "yx_id", 0, "yx_id", "", WebPager4.PageSize, WebPager4.CurrentPageIndex, field);
    }
    protected void DataGrid1_DeleteCommand(object source, DataGridCommandEventArgs e)
    {
        ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();
        HttpCookie member = Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()];
        // The row key comes from DataKeys through yx_id, and the user id comes from CH_userid in
        // the member cookie, or 0 when there is no cookie, so only rows with a matching yx_userid
        // are deleted.
        Exsql.YX_ExecSql("delete from yx_ts where yx_id=" + DataGrid1.DataKeys[e.Item.ItemIndex].ToString() + " and yx_userid=" + (member == null ? 0 : Convert.ToInt32(member.Values["CH_userid"])));

        string field = "yx_id,yx_userid,yx_proid,yx_tsuserid,yx_tscontent,yx_tszt,yx_tstype,yx_tsjg,yx_tsdate";
        // The first grid is paged again at its current index so the deleted row disappears.
        Pager.Paging(DataGrid1, WebPager1, "YX_ts", "yx_id", 0, "yx_id", "", WebPager1.PageSize, WebPager1.CurrentPageIndex, field);
    }
    protected void DataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {

    }
}
