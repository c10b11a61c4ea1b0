/*
 * Manages the yx_proskin table through the YX_FS query value. Del removes a row, SZ makes one row
 * the only default, Edit loads a row into the form, Add shows the empty form, and any other value
 * lists all rows twenty per page. The save handler inserts a row when HiddenField1 is empty and
 * otherwise updates the row it names. The list takes its page number from the iPage query value in
 * datalistbind and from the iPage dropdown in sic, and both paths set the same labels and
 * navigation links.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ChangeHope;

public partial class Admin_YX_Product_YX_AdminTemp : System.Web.UI.Page
{
    ChangeHope.YX_sql Exc_sql = new ChangeHope.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        this.Title = Application["http"].ToString();
        string flag = Request.QueryString["YX_FS"];
        string action = Request.QueryString["Flag"];
        string id = Request.QueryString["YX_MID"];
        string addorupdate = Request.QueryString["Action"];
        if (flag == "Del")
        {
            Exc_sql.Open();
            string Mysqlstr = "";
            // Convert.ToInt16 maps a missing YX_MID to 0, and it throws for non-numeric text or
            // for values above 32767.
            Mysqlstr = "delete from yx_proskin where YX_id=" + Convert.ToInt16(id);
            Exc_sql.YX_ExecSql(Mysqlstr);
            Exc_sql.Close();
            Response.Redirect("YX_AdminTemp.aspx");
            Response.End();
        }
        else if (flag == "Edit")
        {
            Panel1.Visible = false;
            string sql = "";
            sql = "select top 1 * from yx_proskin where YX_id=" + Convert.ToInt16(id);
            SqlDataReader dr = Exc_sql.Re_dr(sql);
            if (dr.Read())
            {
                TextBox1.Text = dr[1].ToString();
                TextBox2.Text = dr[2].ToString();
                HiddenField1.Value = dr[0].ToString();
            }
            dr.Close();
            Exc_sql.Close();
        }
        else if (flag == "SZ")
        {
            // Clearing every row first and then setting the chosen one leaves at most one row with
            // YX_default=1. Running the two statements in the reverse order would clear the new
            // default as well.
            string Mysqlstr = "update yx_proskin set YX_default=0";
            Exc_sql.YX_ExecSql(Mysqlstr);
            Mysqlstr = "update yx_proskin set YX_default=1 where yx_id=" + Convert.ToInt16(id);
            Exc_sql.YX_ExecSql(Mysqlstr);
            Exc_sql.Close();
            Response.Redirect("YX_AdminTemp.aspx");
            Response.End();
        }
        else if (flag == "Add")
        {
            Panel1.Visible = false;
        }
        else
        {
            // Panel2 is hidden here, while Edit and Add hide Panel1, so only one of the two panels
            // shows on each request.
            bind();
            Panel2.Visible = false;
        }

    }

    private void bind()
    {
        string Sql = "";
        try
        {
            Exc_sql.Open();
            Sql = "select * from yx_proskin order by YX_id desc";
            ChangHope_DB Mydb = new ChangHope_DB();
            DataSet MyDs = Mydb.Db_ds(Sql, "yx_proskin");
            dg1.DataSource = datalistbind(MyDs);
            dg1.DataBind();
        }
        catch (Exception error)
        {
            Response.Write(error.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }

    /// <summary>
    /// Wraps the table's default view in a PagedDataSource of twenty rows, picks the page from the
    /// 1-based iPage request value, and fills the labels and links from it. For example, 45 rows
    /// give a PageCount of 3, and iPage=3 sets CurrentPageIndex to 2, which shows rows 41 to 45.
    /// The prev link then points at iPage=2, and next is left unset because IsLastPage is true.
    /// </summary>
    private PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource pd = new PagedDataSource();
        pd.DataSource = dst.Tables[0].DefaultView;
        pd.AllowPaging = true;
        pd.PageSize = 20;
        int CurPage;
        if (Request["iPage"] != null)
        {
            CurPage = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            CurPage = 1;
        }
        pd.CurrentPageIndex = CurPage - 1;
        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pd.PageCount + "页";
        Label2.Text = "共有" + pd.DataSourceCount.ToString() + "条记录" + "　" + pd.PageSize.ToString() + "/页";
        if (!pd.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (CurPage - 1) + "&Stat=" + Request["Stat"];
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1" + "&Stat=" + Request["Stat"];
        if (!pd.IsLastPage)
        {
            // The lowercase ipage key still reaches Request["iPage"], because the request
            // collections compare keys without regard to case.
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1) + "&Stat=" + Request["Stat"];
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pd.PageCount + "&Stat=" + Request["Stat"];
        // The page list is filled only on the first request, so a postback does not append a
        // second set of page entries.
        if (!this.IsPostBack)
        {
            for (int i = 1; i < pd.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        return pd;
    }

    /// <summary>
    /// Repeats the paging done in datalistbind, but takes the page number from the selected iPage
    /// list item instead of the query string, and binds dg1 itself.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {
        string Sql = "";
        Sql = "select * from yx_proskin order by YX_id desc";
        ChangHope_DB Mydb = new ChangHope_DB();
        DataSet MyDs = Mydb.Db_ds(Sql, "yx_proskin");
        PagedDataSource pd = new PagedDataSource();
        pd.DataSource = MyDs.Tables[0].DefaultView;
        pd.AllowPaging = true;
        pd.PageSize = 20;
        int CurPage;
        if (iPage.SelectedValue != null)
        {
            CurPage = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            CurPage = 1;
        }
        pd.CurrentPageIndex = CurPage - 1;
        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pd.PageCount + "页";
        Label2.Text = "共有" + pd.DataSourceCount.ToString() + "条记录" + "　" + pd.PageSize.ToString() + "/页";
        if (!pd.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (CurPage - 1) + "&Stat=" + Request["Stat"];
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1" + "&Stat=" + Request["Stat"];
        if (!pd.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1) + "&Stat=" + Request["Stat"];
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pd.PageCount + "&Stat=" + Request["Stat"];
        if (!this.IsPostBack)
        {
            for (int i = 1; i < pd.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        dg1.DataSource = pd;
        dg1.DataBind();
    }

    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        //鼠标经过的效果
        if (e.Item.ItemIndex == -1) return;
        // Header and footer items have ItemIndex -1 and return above, so only data rows get these
        // attributes.
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        // The event script is packed into the attribute name, so the rendered markup reads
        // onMouseOver=this.style.backgroundColor="#DBE3FA". This sets the hover colour, and the
        // next line restores #F6F6F6 on mouse out.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#DBE3FA");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }

    /// <summary>
    /// Returns the default label for 1 and the other label for every other value, including the 0
    /// that the SZ branch writes to all rows.
    /// </summary>
    public string SelRank(int id)
    {
        string MyS = "";
        if (id == 1)
        {
            MyS = "默认";
        }
        else
        {
            MyS = "否";
        }
        return MyS;
    }

    protected void botton_Click(object sender, EventArgs e)
    {
        string sqlstr = "";
        string skinname = "";
        string skincontent = "";
        // Request.Form must hold fields posted under the names TextBox1 and TextBox2, because a
        // missing field comes back as null and ToString throws.
        skinname = Request.Form["TextBox1"].ToString();
        skincontent = Request.Form["TextBox2"].ToString();

        // HiddenField1 is filled only by the Edit branch of Page_Load, so an empty value means the
        // form came from Add and a new row is inserted.
        if (HiddenField1.Value == "")
        {
            sqlstr = "insert into yx_proskin(yx_skinname,yx_skincontent) values(@skinname,@skincontent)";
            ExecSkinSql(sqlstr, skinname, skincontent);
            Exc_sql.Close();
            ChangeHope.ChangeHope_fc.Show_Msg("增加成功", "YX_AdminTemp.aspx");
        }
        else
        {
            sqlstr = "update yx_proskin set yx_skinname=@skinname,yx_skincontent=@skincontent where YX_id=" + Convert.ToInt32(HiddenField1.Value) + "";
            ExecSkinSql(sqlstr, skinname, skincontent);
            Exc_sql.Close();
            ChangeHope.ChangeHope_fc.Show_Msg("修改成功", "YX_AdminTemp.aspx");
        } 
       
    }

    /// <summary>
    /// Opens Exc_sql and leaves the connection open after the command runs, so each caller closes
    /// it right after the call.
    /// </summary>
    private void ExecSkinSql(string sqlstr, string skinname, string skincontent)
    {
        Exc_sql.Open();
        SqlCommand cmd = new SqlCommand(sqlstr, Exc_sql.con);
        cmd.Parameters.AddWithValue("@skinname", skinname);
        cmd.Parameters.AddWithValue("@skincontent", skincontent);
        cmd.ExecuteNonQuery();
    }
}
