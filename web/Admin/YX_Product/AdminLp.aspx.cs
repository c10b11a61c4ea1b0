/*
 * Lists, adds and deletes rows of the YX_Lp table from one admin page, with the query string
 * choosing the mode. Page_Load first handles a delete request (YX_fs=Del with YX_MID). It then
 * shows either the entry form (Flag=Add) or the list, which bind fills through datalistbind.
 * Button1_Click inserts a row from the form and goes back to the list. datalistbind and sic both
 * page the rows twenty at a time, set the page labels and links, and fill the iPage drop-down.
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

public partial class Admin_YX_Product_AdminLp : System.Web.UI.Page
{
    /// <summary>
    /// One helper shared by every handler: bind reads through its con, Button1_Click opens and
    /// closes it around the insert, and the delete request runs through it.
    /// </summary>
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Defaults are set only on the first request so that posted values survive; Button1_Click
        // converts these three boxes to numbers and would throw on empty text.
        if (!IsPostBack)
        {
            t3.Text = "0";
            t4.Text = "0";
            t5.Text = "0";
        }
        if (Request["YX_fs"] == "Del")
        {
            // Convert.ToInt32 throws on non-numeric text and turns a missing YX_MID (null) into 0.
            string sqlStr = "delete from yx_lp where yx_id=" + Convert.ToInt32(Request["YX_MID"]) + "";
            Exsql.YX_ExecSql(sqlStr);
            ChangeHope_fc.Show_Msg("删除成功", "AdminLp.aspx");
        }
        // Any Flag other than Add, including none, shows the list, so bind runs on list postbacks
        // too.
        if (Request["Flag"] == "Add")
        {
            Panel1.Visible = true;
            Panel2.Visible = false;
        }
        else
        {
            Panel2.Visible = true;
            Panel1.Visible = false;
            bind();
        }


    }
    private void bind()
    {
        string sqlStr = "select * from YX_Lp order by YX_ID desc";

        SqlDataAdapter da = new SqlDataAdapter(sqlStr, Exsql.con);
        DataSet ds = new DataSet();
        // SqlDataAdapter.Fill opens the connection if it is closed and closes it again afterwards.
        da.Fill(ds, "Lp1");

        dg1.DataSource =datalistbind(ds);

        dg1.DataBind();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Exsql.Open();
        string sqlStr = "insert into YX_Lp (YX_LpName,YX_LpPic,YX_LpPrie,YX_LpJF,YX_LpNum,YX_LpContent) values (@YX_LpName,@YX_LpPic,@YX_LpPrie,@YX_LpJF,@YX_LpNum,@YX_LpContent)";
        SqlCommand cmd = new SqlCommand(sqlStr, Exsql.con);
        cmd.Parameters.Add(new SqlParameter("@YX_LpName", SqlDbType.VarChar, 50));
        cmd.Parameters.Add(new SqlParameter("@YX_LpPic", SqlDbType.VarChar, 50));
        cmd.Parameters.Add(new SqlParameter("@YX_LpPrie", SqlDbType.Float));
        cmd.Parameters.Add(new SqlParameter("@YX_LpJF", SqlDbType.Float));
        cmd.Parameters.Add(new SqlParameter("@YX_LpNum", SqlDbType.SmallInt));
        cmd.Parameters.Add(new SqlParameter("@YX_LpContent", SqlDbType.Text, 30000));
        cmd.Parameters[0].Value = t1.Text;
        cmd.Parameters[1].Value = Request["imgUrl2"];
        // Text left at the default "0" gives 0; Convert.ToInt16 in the line after next throws
        // above 32767.
        cmd.Parameters[2].Value = Convert.ToDouble(t3.Text);
        cmd.Parameters[3].Value = Convert.ToDouble(t4.Text);
        cmd.Parameters[4].Value = Convert.ToInt16(t5.Text);
        cmd.Parameters[5].Value = Request["Content1"];
        cmd.ExecuteNonQuery();
        Exsql.Close();
        ChangeHope_fc.Show_Msg("操作成功！", "AdminLp.aspx");
        
    }
    private PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dst.Tables[0].DefaultView;
        pds.AllowPaging = true;
        // With 45 rows PageCount is 3, and page 3 shows rows 41 to 45.
        pds.PageSize = 20;
        int CurPage;
        if (Request["iPage"] != null)
            CurPage = Convert.ToInt32(Request["iPage"]);
        else
            CurPage = 1;
        // The page number in the query string starts at 1 while PagedDataSource counts from 0, so
        // iPage=1 gives index 0.
        pds.CurrentPageIndex = CurPage - 1;
        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pds.PageCount + "页";
        Label2.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页";
        // On the first and last pages the prev and next links keep whatever NavigateUrl the markup
        // gives them.
        if (!pds.IsFirstPage)
            this.prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (CurPage - 1) + "&Flag=" + Request["Flag"] + "";
        this.start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1&Flag=" + Request["Flag"];
        if (!pds.IsLastPage)
            this.next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1) + "&Flag=" + Request["Flag"] + "";
        this.max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount + "&Flag=" + Request["Flag"];

        // The drop-down is filled only on the first request; on postbacks its items come back from
        // view state, so filling it again would repeat every entry.
        if (!IsPostBack)
        {
            for (int i = 1; i < pds.PageCount + 1; i++)
            {
                this.iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }

        return pds;

    }
    protected void sic(object sender,EventArgs e)
    {
        

        string sqlStr = "select * from YX_Lp order by YX_ID desc";

        ChangHope_DB db = new ChangHope_DB();
        DataSet ds = db.Db_ds(sqlStr, "loginfo");
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = ds.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int CurPage;
        // Unlike datalistbind, the page comes from the drop-down's selected item and the rows from
        // ChangHope_DB.
        if (iPage.SelectedValue != null)
            CurPage = Convert.ToInt32(iPage.SelectedValue);
        else
            CurPage = 1;
        pds.CurrentPageIndex = CurPage - 1;
        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pds.PageCount + "页";
        Label2.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页";
        if (!pds.IsFirstPage)
            this.prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (CurPage - 1) + "&Flag=" + Request["Flag"] + "";
        this.start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1&Flag=" + Request["Flag"];
        if (!pds.IsLastPage)
            this.next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1) + "&Flag=" + Request["Flag"] + "";
        this.max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount + "&Flag=" + Request["Flag"];

        if (!IsPostBack)
        {
            for (int i = 1; i < pds.PageCount + 1; i++)
            {
                this.iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }



        // The grid is bound straight to this paged source, so only the selected page's twenty rows
        // are shown.
        this.dg1.DataSource = pds;
        this.dg1.DataBind();
  


    }
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Header, footer and pager items have ItemIndex -1, so only data rows get the colours.
        if (e.Item.ItemIndex == -1)
            return;

        //光棒的效果

        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("style", "cursor:hand");
        // The key holds the start of the script, so the attribute renders as
        // onMouseOver=this.style.backgroundColor="#EDEBEF".
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");

    }

   
}
