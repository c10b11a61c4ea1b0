/*
 * Lists the products whose YX_KcNum is below 5, newest YX_ID first, in the grid dg1, 20 rows per
 * page. On the first request, bind runs the query and datalistbind turns the result into a
 * PagedDataSource. datalistbind takes the page from the iPage request value, writes the page and
 * record-count labels, sets the first, previous, next and last links, and fills the iPage
 * drop-down. sic repeats the same query and paging, but takes the page from the drop-down's
 * selected value. Ret_name, Ret_stat and dg1_ItemDataBound supply a class name, a coloured status
 * span and row styling for the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ChangeHope;
using System.Data.SqlClient;

public partial class Admin_YX_Product_BJ_Product : System.Web.UI.Page
{
    /// <summary>
    /// Shared by bind and Ret_name; each opens it and closes it again in its own finally block.
    /// </summary>
    private YX_sql Exc_sql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first request binds here, and the paging links bring the page back as fresh GET
        // requests; sic does its own rebinding on postback.
        if (!IsPostBack)
        { bind(); }

    }
    private void bind()
    {
        try
        {
            Exc_sql.Open();
            // sic runs this same query text, so changing the filter or the order here means
            // changing it there too.
            string strsql = "select * from YX_Product where YX_KcNum<5 order by YX_ID desc";
            ChangHope_DB db = new ChangHope_DB();
            DataSet dst = db.Db_ds(strsql, "YX_Prodect");
            dg1.DataSource = datalistbind(dst);
            dg1.DataBind();
        }
        catch (Exception er)
        {
            // A failure, including a bad iPage value thrown from datalistbind, is written into the
            // page and leaves dg1 unbound.
            Response.Write(er.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    #region
    /// <summary>
    /// Pages are numbered from 1 in the URL and from 0 in PagedDataSource. For example, 45 rows
    /// give PageCount 3, and iPage=2 sets CurrentPageIndex 1, which shows rows 21 to 40.
    /// </summary>
    private PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dst.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int CurPage;
        // Request[] searches the query string, form and cookies; a non-numeric value makes
        // Convert.ToInt32 throw.
        if (Request["iPage"] != null)
            CurPage = Convert.ToInt32(Request["iPage"]);
        else
            CurPage = 1;

        pds.CurrentPageIndex = CurPage - 1;


        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pds.PageCount + "页";
        Label2.Text = "共有" + pds.DataSourceCount.ToString() + "条记录　" + pds.PageSize + "/页";

        // On the first page prev keeps whatever NavigateUrl the markup gave it, and next behaves
        // the same way on the last page.
        if (!pds.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (CurPage - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (!pds.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount;


        //逐页跳转
        if (!IsPostBack)
        {
            for (int i = 1; i < pds.PageCount + 1; i++)
            {
                // Each item shows text such as "3页" and carries the plain number "3" as its value,
                // which sic reads back.
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        return pds;

    }
    /// <summary>
    /// Rebuilds the grid for the page chosen in iPage. It has no try/catch, so a query or
    /// conversion error escapes the handler.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {


        string strsql = "select * from YX_Product where YX_KcNum<5  order by YX_ID desc";
        ChangHope_DB db = new ChangHope_DB();
        DataSet dst = db.Db_ds(strsql, "loginfo");

        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dst.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int CurPage;
        if (iPage.SelectedValue != null)
            CurPage = Convert.ToInt32(iPage.SelectedValue);
        else
            CurPage = 1;

        pds.CurrentPageIndex = CurPage - 1;


        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pds.PageCount + "页";
        Label2.Text = "共有" + pds.DataSourceCount.ToString() + "条记录　" + pds.PageSize + "/页";

        if (!pds.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (CurPage - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (!pds.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount;


        //逐页跳转
        if (!IsPostBack)
        {
            for (int i = 1; i < pds.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        dg1.DataSource = pds;
        dg1.DataBind();
    }
    #endregion
    /// <summary>
    /// Reads the first row that Re_dr returns for the ID from YX_ProductClass. It returns "" when
    /// there is no row or when an error occurs; in the error case the message is also written to
    /// the response.
    /// </summary>
    public string Ret_name(int YX_ID)
    {
        string YX_Cname = "";
        try
        {
            Exc_sql.Open();
            SqlDataReader dr = Exc_sql.Re_dr(YX_ID, "YX_ProductClass");
            if (dr.Read())
            {
                YX_Cname = dr["YX_ClassName"].ToString();
            }
        }
        catch (Exception e)
        {
            Response.Write(e.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
        return YX_Cname;
    }
    /// <summary>
    /// A bs of 1 gives red and any other value gives grey. For example, Ret_stat(1, "x") returns
    /// "&lt;span style='color:red'&gt;x&lt;/span&gt;".
    /// </summary>
    public string Ret_stat(int bs, string str)
    {
        string temstr = "";
        if (bs == 1)
        {
            temstr = "<span style='color:red'>" + str + "</span>";
        }
        else
        {
            temstr = "<span style='color:#cccccc'>" + str + "</span>";
        }
        return temstr;
    }
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Header, footer and pager items have ItemIndex -1, so only data rows are styled.
        if (e.Item.ItemIndex != -1)//这样可以将表头与表尾排除
        {
            e.Item.Attributes.Add("bgcolor", "#EFFFDA");

            e.Item.Attributes.Add("style", "cursor:hand");//将鼠标移动到当前行时鼠标样式变为一只小手
            // The event script sits inside the attribute name, so the row renders as
            // onMouseOver=this.style.backgroundColor="buttonface".
            e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "buttonface");

            // Mouse-out sets #F6F6F6, not the starting #EFFFDA, so a row that has been hovered
            // keeps the lighter colour.
            e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
        }
    }
}
