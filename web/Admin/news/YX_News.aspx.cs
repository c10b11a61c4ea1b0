/*
 * Runs the article admin page, whose mode comes from the YX_FS query value. "Admin" shows the
 * paged list in Panel2, "Del" deletes article YX_MID and redirects to the list, and anything else
 * shows the add form in Panel1. The filter fields YX_flag and classid are read from the request
 * when the page object is built. bind, datalistbind and sic all use them and write them back into
 * the pager links, so the filter survives page changes. Button1_Click adds an article under a leaf
 * category, Button2_Click applies one bulk action to the ticked articles, and Button3_Click lists
 * a single category.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ChangeHope;
using System.Web.UI;

public partial class Admin_news_YX_News : System.Web.UI.Page
{
    /// <summary>
    /// This connection object is shared by Page_Load, bind and Ret_name, and each of them opens and
    /// closes it.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();
    public int num;
    int fla;
    /// <summary>
    /// Null when YX_fla is absent. Page_Load and sic treat both null and "" as flag 0.
    /// </summary>
    string YX_flag = HttpContext.Current.Request.QueryString["YX_fla"];
    /// <summary>
    /// Request[...] searches the query string and the posted form, so both the classroot dropdown
    /// and the pager links feed this value. An absent value converts to 0, which means no class
    /// filter.
    /// </summary>
    int classid = Convert.ToInt16(HttpContext.Current.Request["classroot"]);

    protected void Page_Load(object sender, EventArgs e)
    {
        Exc_sql.Open();
        this.Page.Title = Application["http"].ToString() + "";

        if (Request.QueryString["YX_FS"] == "Admin")
        {

            Panel1.Visible = false;
            Panel2.Visible = true;
            // The "" check is needed because Convert.ToInt16("") throws, whereas a null YX_flag
            // falls to the else branch, where Convert.ToInt16 returns 0.
            if (YX_flag == "")
            {
                fla = 0;
            }
            else
            {
                fla = Convert.ToInt16(YX_flag);
            }
            bind(fla);
          
        }
        else
        {
            if (Request.QueryString["YX_FS"] == "Del")
            {
                Exc_sql.Open();
                string str = "delete from YX_news where YX_ID=" + Convert.ToInt16(Request.QueryString["YX_MID"]);
                Exc_sql.YX_ExecSql(str);
                Exc_sql.Close();
                // Returns to the list in Admin mode and carries ChannelID along.
                Response.Redirect("YX_News.aspx?YX_FS=Admin&ChannelID=" + Request["ChannelID"]);
            }
            else
            {

                // The review box starts ticked only on the first display, so a postback keeps the
                // user's choice.
                if (!IsPostBack) CheckBox1.Checked = true;
                Panel2.Visible = false;
                Panel1.Visible = true;
                Exc_sql.Close();
            }

        }

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // 0 is the placeholder option that ss puts first, so reaching this means no category was
        // chosen.
        int classroot = Convert.ToInt16(Request.Form["classroot"]);
        if (classroot == 0)
        {
            Response.Write("<script>alert('请重新选择分类！');history.back()</script>");
            Response.End();
        }
        if (Check_Class(classroot))
        {
            string viewnumstr = "Select YX_ArticleNum from YX_WebInfo";
            // The article's starting view count comes from YX_ArticleNum in YX_WebInfo, not from
            // the form.
            int viewnum = Convert.ToInt16(ChangHope_DB.Retint(viewnumstr));
            int YXshowpic = 0;
            int YXNewsSH = 0;
            int YXstat1 = 0, YXstat2 = 0, YXstat3 = 0;
            // The boxes map to flags in a crossed order: CH14 sets Stat1, CH16 sets Stat2 and CH15
            // sets Stat3.
            if (CH14.Checked)
            {
                YXstat1 = 1;
            }
            if (CH16.Checked)
            {
                YXstat2 = 1;
            }

            if (CH15.Checked)
            {
                YXstat3 = 1;
            }

            if (Checkbox2.Checked)
            {
                YXshowpic = 1;
            }
            else
            {
                YXshowpic = 0;
            }
            if (CheckBox1.Checked)
            {
                YXNewsSH = 1;
            }
            else
            {
                YXNewsSH = 0;
            }

            ChangeHopeNews news = new ChangeHopeNews();
            news.YXnestitle = CH2.Text;

            // This parses the same posted classroot again, and it has already been checked as a
            // non-zero leaf above.
            news.YXnewsclass = Int16.Parse(Request.Form["classroot"]);
            news.YXNewsSH = YXNewsSH;
            news.YXPicUrl = imgUrl.Value;
            news.YXShowPic = YXshowpic;
            news.YXStat1 = YXstat1;
            news.YXStat2 = YXstat2;
            news.YXStat3 = YXstat3;

            news.YXViewNum = viewnum;

            // The body is read from the raw posted content1 field rather than from a server
            // control.
            news.YXContent1 = Request.Form["content1"];
            news.YXAddtime = System.DateTime.Now;
            news.AddNews();

           
            ChangeHope.ChangeHope_fc.Show_Msg("添加新闻成功！", "YX_News.aspx");

        }
        else
        {
            Response.Write("<script>alert('不能在该根分类，它不是最底层的分类！请重新选择！');history.back()</script>");
            Response.End();
        }

    }
    /// <summary>
    /// Drops the last character, so "3,7," becomes "3,7". An empty string makes the length minus
    /// one equal -1, and Substring throws.
    /// </summary>
    public string cutstr(string str)
    {

        string result = "";
        int a = str.Length - 1;
        result = str.Substring(0, a);
        return result;
    }

    /// <summary>
    /// A category accepts articles only when its YX_Child value is 0. The id must exist, or Rows[0]
    /// throws.
    /// </summary>
    bool Check_Class(int YX_ID)
    {
        string str = "select * from YX_NewsClass where YX_ID=" + YX_ID;
        ChangHope_DB ChDb = new ChangHope_DB();
        DataSet MyDs = ChDb.Db_ds(str, "isdel");
        int child = Convert.ToInt16(MyDs.Tables["isdel"].Rows[0]["YX_Child"]);
        if (child != 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The flag maps to a filter: 0 lists all articles, 1 lists YX_NewsSH=0, and 2 lists YX_NewsSH=1. In
    /// every case the newest id comes first. A class in classroot (the pager links carry the one chosen
    /// with 按分类查看) lists that class's articles instead, as Button3_Click does.
    /// </summary>
    void bind(int flag)
    {

        try
        {
            string sqlstr = "";
            Exc_sql.Open();
            ChangHope_DB ChDb = new ChangHope_DB();
            DataSet MyDs;
            switch (flag)
            {
                case 0:
                    sqlstr = "select * from YX_News order by YX_ID desc";
                    break;
                case 1:
                    sqlstr = "select * from YX_News where YX_NewsSH=0 order by YX_ID desc";
                    break;
                case 2:
                    sqlstr = "select * from YX_News where YX_NewsSH=1 order by YX_ID desc";
                    break;
            }
            // A chosen class replaces the flag query entirely, so the YX_NewsSH filter is dropped
            // for class listings.
            if (classid != 0)
            {
                sqlstr = "select * from YX_News where YX_NewsClass=@classid order by YX_ID desc";
            }
            ChDb = new ChangHope_DB();
            // The @classid parameter is passed even to the flag queries that do not reference it.
            MyDs = ChDb.Db_ds(sqlstr, "YX_News", new SqlParameter("@classid", classid));
            dg1.DataSource = datalistbind(MyDs);
            dg1.DataBind();

        }
        catch (Exception ee)
        {

            // Errors are written into the page rather than rethrown, so the list stays empty.
            Response.Write(ee.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    /// <summary>
    /// Wraps the table in a 20-row pager and sets the page labels and navigation links. For
    /// example, with 45 rows and iPage=2, PageCount is 3 and rows 21–40 are shown. prev then links
    /// to page 1 and next links to page 3.
    /// </summary>
    PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource objPageDataSource = new PagedDataSource();
        objPageDataSource.DataSource = dst.Tables[0].DefaultView;
        objPageDataSource.AllowPaging = true;
        objPageDataSource.PageSize = 20;
        int PageNo;

        // Request[...] lookups ignore case, so the lowercase ipage key in the next link is also
        // read here.
        if (Request["iPage"] != null)
        {
            PageNo = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            PageNo = 1;
        }

        objPageDataSource.CurrentPageIndex = PageNo - 1;
        Label1.Text = "当前页：第" + PageNo.ToString() + "/" + objPageDataSource.PageCount + "页";
        Label2.Text = "共有" + objPageDataSource.DataSourceCount + "条记录　" + objPageDataSource.PageSize + "/页";

        // prev and next are given a URL only when there is a page in that direction, while start
        // and max are always set. Each link repeats YX_fla, classroot and YX_FS, so the next
        // request rebuilds the same filter and mode.
        if (!objPageDataSource.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (PageNo - 1) + "&YX_fla=" + YX_flag + "&classroot=" + classid + "&YX_FS=" + Request.QueryString["YX_FS"];
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1&YX_fla="+YX_flag+"&classroot="+ classid + "&YX_FS=" + Request.QueryString["YX_FS"]; ;
        if (!objPageDataSource.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (PageNo + 1) + "&YX_fla=" + YX_flag + "&classroot=" + classid + "&YX_FS=" + Request.QueryString["YX_FS"]; 
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + objPageDataSource.PageCount + "&YX_fla=" + YX_flag + "&classroot=" + classid + "&YX_FS=" + Request.QueryString["YX_FS"];

        // Page choices are added only on the first load, and view state keeps them afterwards,
        // which prevents duplicates on postback.
        if (!IsPostBack)
        {
            for (int i = 1; i < objPageDataSource.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }

        return objPageDataSource;
    }
    /// <summary>
    /// Rebuilds the list for the page picked in the iPage dropdown. It filters only by the YX_fla
    /// flag, not by classid, although the links it builds still carry classroot.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {
        string sqlstr = "";
        if (YX_flag == "")
        {
            fla = 0;
        }
        else
        {
            fla = Convert.ToInt16(YX_flag);
        }
        switch (fla)
        {
            case 0:
                sqlstr = "select * from YX_News order by YX_ID desc";
                break;
            case 1:
                sqlstr = "select * from YX_News where YX_NewsSH=0 order by YX_ID desc";
                break;
            case 2:
                sqlstr = "select * from YX_News where YX_NewsSH=1 order by YX_ID desc";
                break;
        }
        ChangHope_DB ChDb = new ChangHope_DB();
        DataSet MyDs = ChDb.Db_ds(sqlstr, "loginfo");
        PagedDataSource objPageDataSource = new PagedDataSource();
        objPageDataSource.DataSource = MyDs.Tables[0].DefaultView;
        objPageDataSource.AllowPaging = true;
        objPageDataSource.PageSize = 20;
        int PageNo;
        if (iPage.SelectedValue != null)
        {
            PageNo = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            PageNo = 1;
        }
        // The dropdown values are 1-based, while CurrentPageIndex is 0-based, so page 3 becomes
        // index 2.
        objPageDataSource.CurrentPageIndex = PageNo - 1;
        Label1.Text = "当前页：第" + PageNo.ToString() + "/" + objPageDataSource.PageCount + "页";
        Label2.Text = "共有" + objPageDataSource.DataSourceCount + "条记录　" + objPageDataSource.PageSize + "/页";

        if (!objPageDataSource.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (PageNo - 1) + "&YX_fla=" + YX_flag + "&classroot=" + classid + "&YX_FS=" + Request.QueryString["YX_FS"]; 
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1&YX_fla=" + YX_flag + "&classroot=" + classid + "&YX_FS=" + Request.QueryString["YX_FS"]; ;
        if (!objPageDataSource.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (PageNo + 1) + "&YX_fla=" + YX_flag + "&classroot=" + classid + "&YX_FS=" + Request.QueryString["YX_FS"]; 
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + objPageDataSource.PageCount + "&YX_fla=" + YX_flag + "&classroot=" + classid + "&YX_FS=" + Request.QueryString["YX_FS"];

        if (!IsPostBack)
        {
            for (int i = 1; i < objPageDataSource.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }

        dg1.DataSource = objPageDataSource;
        dg1.DataBind();
    }
    /// <summary>
    /// Looks up one category name through the shared connection. It returns "" when no row is read,
    /// or after an error whose message has been written to the page.
    /// </summary>
    public string Ret_name(int YX_ID)
    {

        string YX_ClassName = "";
        try
        {
            Exc_sql.Open();

            SqlDataReader sqldr = Exc_sql.Re_dr(YX_ID, "YX_NewsClass");
            if (sqldr.Read())
            {
                YX_ClassName = sqldr["YX_ClassName"].ToString();
            }
        }
        catch (Exception ee)
        {

            Response.Write(ee.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
        return YX_ClassName;
    }
    /// <summary>
    /// Colours a label by its flag value. Ret_stat(1, "x") gives a red span, and any other value
    /// gives a grey one.
    /// </summary>
    public string Ret_stat(int bs, string str)
    {
        string outstr = "";
        if (bs == 1)
        {
            outstr = "<span style='color:red'>" + str + "</span>";
        }
        else
        {
            outstr = "<span style='color:#cccccc'>" + str + "</span>";
        }
        return outstr;
    }

    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Header and footer rows have an ItemIndex of -1, so only data rows get the hover styling.
        if (e.Item.ItemIndex == -1)
            return;

        //鼠标经过时，行背景色变
        e.Item.Attributes.Add("bgcolor", "#F6F6F6");
        e.Item.Attributes.Add("style", "cursor:hand");
        // The key holds the handler text, so the rendered attribute reads
        // onMouseOver=this.style.backgroundColor="#EDEBEF".
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");

    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        YX_sql con = new YX_sql();

        con.Open();
        // Option values select the action: 0 and 10 set YX_NewsSH to 1 and 0, 1 deletes, 4 and 5
        // set Stat1, 2 and 3 set Stat2, and 6 and 7 set Stat3.
        string Mysel = DropDownList1.SelectedValue;
        string ch = Request.Form["YX_CH"];
        // The ticked YX_CH values arrive comma-joined. Only the parts that parse as integers are
        // kept before they go into the IN lists.
        string ids = Safe_IDs(ch);
        string str = "";
        // When no box is ticked (ch is null then), only options 8 and 9 act, and they act on the
        // whole table.
        if (!string.IsNullOrEmpty(ch))
        {
            if (Mysel == "0") { str = "update YX_News set YX_NewsSH=1 where YX_ID in (" + ids + ")"; }
            else if (Mysel == "1") { str = "delete from  YX_News where YX_ID in (" + ids + ")"; }
            else if (Mysel == "10") { str = "update YX_News set YX_NewsSH=0 where YX_ID in (" + ids + ")"; }
            else if (Mysel == "6") { str = "update YX_News set YX_Stat3=1 where YX_ID in (" + ids + ")"; }
            else if (Mysel == "7") { str = "update YX_News set YX_Stat3=0 where YX_ID in (" + ids + ")"; }
            else if (Mysel == "4") { str = "update YX_News set YX_Stat1=1 where YX_ID in (" + ids + ")"; }
            else if (Mysel == "5") { str = "update YX_News set YX_Stat1=0 where YX_ID in (" + ids + ")"; }
            else if (Mysel == "2") { str = "update YX_News set YX_Stat2=1 where YX_ID in (" + ids + ")"; }
            else if (Mysel == "3") { str = "update YX_News set YX_Stat2=0 where YX_ID in (" + ids + ")"; }
        }
        else
        {
            if (Mysel == "8") { str = "delete from YX_News"; }
            else if (Mysel == "9") { str = "update YX_News set YX_NewsSH=1"; }
        }

        // Options 8 and 9 with boxes ticked, and the others with none, leave nothing to run.
        if (str != "") con.YX_ExecSql(str);
        con.Close();
        // Goes back to the first page of the unfiltered list.
        Response.Redirect("YX_News.aspx?YX_FS=Admin");
    }
    /// <summary>
    /// Rebuilds a comma list from only the parts that parse as int, so " 5,abc,12" becomes "5,12".
    /// Null input, or input where no part parses, gives "".
    /// </summary>
    string Safe_IDs(string list)
    {
        string result = "";
        if (list == null)
        {
            return result;
        }
        foreach (string part in list.Split(','))
        {
            int id;
            if (int.TryParse(part.Trim(), out id))
            {
                result = result + (result == "" ? "" : ",") + id;
            }
        }
        return result;
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        Panel1.Visible = false;
        Panel2.Visible = true;
        string sqlstr = "";
        // p and the classid field come from the same request value, so the test on p and the
        // filter on classid agree.
        int p = Convert.ToInt16(HttpContext.Current.Request["classroot"]);
        if (p == 0)
        {
            sqlstr = "select * from YX_News order by YX_ID desc";

        }

        else
        {
            sqlstr = "select * from YX_News where YX_NewsClass=" + classid + " order by YX_ID desc";

        }

        ChangHope_DB ChDb = new ChangHope_DB();
        DataSet MyDs = ChDb.Db_ds(sqlstr, "YX_Prodect1");
        // Binding through datalistbind makes the pager links carry classroot, so later pages stay
        // in this category.
        dg1.DataSource = datalistbind(MyDs);
        dg1.DataBind();
    }
    /// <summary>
    /// Builds the category picker for the add form. Its name is classroot, the key that
    /// Button1_Click, Button3_Click and the classid field read. The value-0 placeholder comes first
    /// and nothing is preselected.
    /// </summary>
    public string ss()
    {
        YX_sql sqlcon = new YX_sql();
        sqlcon.Open();
        string sqlstr = "select * from YX_NewsClass order by YX_RootID,YX_OrderID ";
        SqlCommand sqlcomd = new SqlCommand(sqlstr, sqlcon.con);
        SqlDataReader sqlread = sqlcomd.ExecuteReader();
        string list = "";
        list = "<select id=classroot name=classroot runat=server ><option value=0>&nbsp;&nbsp;请选择分类&nbsp;&nbsp;</option>";
        while (sqlread.Read())
        {
            string tem = null;
            list = list + "<option value=" + sqlread["YX_ID"] + ">";
            if (Convert.ToInt16(sqlread["YX_ParentID"]) == 0)
            {
                list = list + "&nbsp;" + sqlread["YX_ClassName"].ToString();
            }
            else
            {
                // The indent is two non-breaking spaces per YX_DePath level before the branch
                // mark, the same rule that Str_Class and the edit page use.
                int num = Convert.ToInt16(sqlread["YX_DePath"]);
                for (int i = 0; i < num; i++)
                {
                    tem = tem + "&nbsp;&nbsp;";
                }
                list = list + tem + "├" + sqlread["YX_ClassName"].ToString();
            }
            list = list + "</option>";
        }
        sqlread.Close();
        sqlcon.Close();
        list = list + "</select>";
        return list;
    }
}
