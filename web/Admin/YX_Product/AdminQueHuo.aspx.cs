/*
 * Lists the QueHuo table in the dg1 grid, twenty rows a page with the newest addtime first, and
 * deletes rows one at a time through a YX_FS=Del link or in bulk from the posted YX_CH checkboxes.
 * On first load Page_Load calls bind, which fills a DataSet and passes it to datalistbind. That
 * method builds the PagedDataSource from the iPage query value, sets the labels and the first,
 * previous, next and last links, and fills the iPage dropdown. sic repeats the same paging for the
 * page picked in the dropdown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ChangeHope;
public partial class Admin_YX_Product_AdminQueHuo : System.Web.UI.Page
{
    ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {
        // The delete check runs on every request, postbacks included, and before any binding.
        if (Request["YX_FS"] == "Del")
        {
            int delId;
            // A missing or non-numeric YX_MID leaves delId at 0, giving "where YX_ID=0"; YX_MID=15
            // gives "where YX_ID=15".
            int.TryParse(Request["YX_MID"], out delId);
            string DelSql = "Delete From QueHuo where YX_ID=" + delId;
            Exsql.YX_ExecSql(DelSql);
            ChangeHope_fc.Show_Msg("操作成功", "AdminQueHuo.aspx");
        }
        if (!IsPostBack)
        {
            bind();//绑定所有数据
        }
    }

    private void bind()
    {
        string strSQL = "select * from QueHuo order by addtime desc";
        // Fill opens Exsql.con itself when it is closed and closes it again afterwards.
        SqlDataAdapter da = new SqlDataAdapter(strSQL, Exsql.con);
        DataSet ds = new DataSet();
        da.Fill(ds, "QueHuo");
        dg1.DataSource = datalistbind(ds);
        dg1.DataBind();
    }

    private PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dst.Tables["QueHuo"].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int CurPage;
        // iPage comes from the links built below; a non-numeric value makes Convert.ToInt32 throw.
        if (Request["iPage"] != null)
        {
            CurPage = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            CurPage = 1;
        }
        // The page index is zero-based: with 45 rows PageCount is 3, and iPage=2 gives index 1,
        // which holds rows 21 to 40.
        pds.CurrentPageIndex = CurPage - 1;
        int i;
        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pds.PageCount + "页";
        Label2.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页";
        // Every link carries Flag so it survives paging; prev and next are set only when not on
        // the first or last page.
        if (!pds.IsFirstPage) prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (CurPage - 1) + "&Flag=" + Request["Flag"];
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1&Flag=" + Request["Flag"];
        if (!pds.IsLastPage) next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1) + "&Flag=" + Request["Flag"];
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount + "&Flag=" + Request["Flag"];
        // Pages are added only on the first load, so later postbacks do not append them a second
        // time.
        if (!IsPostBack)
        {
            for (i = 1; i < pds.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        return pds;
    }

    /// <summary>
    /// Rebinds the grid to the page chosen in the dropdown, reading through ChangHope_DB instead of
    /// Exsql.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {
        String strSQL = "select * from QueHuo order by addtime desc";
        ChangHope_DB db = new ChangHope_DB();
        DataSet ds1 = db.Db_ds(strSQL, "loginfo");
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = ds1.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int CurPage;
        // The dropdown values are the page numbers 1 to PageCount added in datalistbind, so
        // subtracting one gives the page index.
        if (iPage.SelectedValue != null)
            CurPage = Convert.ToInt32(iPage.SelectedValue);
        else CurPage = 1;
        pds.CurrentPageIndex = CurPage - 1;
        int i;
        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pds.PageCount + "页";
        Label2.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页";
        if (!pds.IsFirstPage) prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (CurPage - 1) + "&Flag=" + Request["Flag"];
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1&Flag=" + Request["Flag"];
        if (!pds.IsLastPage) next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1) + "&Flag=" + Request["Flag"];
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount + "&Flag=" + Request["Flag"];
        if (!IsPostBack)
        {
            for (i = 1; i < pds.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        dg1.DataSource = pds;
        dg1.DataBind();
    }

    protected void dg1_ItemDataBound(Object sender, DataGridItemEventArgs e)
    {
        // ItemIndex is -1 for header and footer rows, so only data rows get the colours and hover
        // script.
        if (e.Item.ItemIndex == -1)
            return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("style", "cursor:hand");
        // The key carries the event name and script, so the row renders as
        // onMouseOver=this.style.backgroundColor="#EDEBEF" and changes colour on hover.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        if (Request["YX_CH"] != null)
        {
            System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
            // Checkboxes that share one name arrive comma-joined; "3, 7,x" yields ids 3 and 7, and
            // parts that are not integers are dropped.
            foreach (string part in Request["YX_CH"].Split(','))
            {
                int id;
                if (int.TryParse(part.Trim(), out id)) ids.Add(id.ToString());
            }
            // With no valid id no delete is sent, but the message is still shown.
            if (ids.Count > 0)
            {
                string DelSql = "delete From QueHuo where YX_ID in (" + string.Join(",", ids.ToArray()) + ")";
                Exsql.YX_ExecSql(DelSql);
            }
            ChangeHope_fc.Show_Msg("操作成功", "AdminQueHuo.aspx");
        }
    }
}
