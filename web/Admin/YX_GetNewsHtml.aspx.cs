/*
 * Regenerates static HTML files for the articles of the channel given by the ChannelID request
 * value. Each entry point builds a SELECT over YX_CMSArticle and hands it to SetHtml. For each
 * row, SetHtml fills the article template, resolves the category link and the previous/next links
 * within the same category, writes the page under Html, and streams a progress-bar script. getall
 * and Button4 also set default_html=1: getall does this before generating, and Button4 does it
 * after. Page_Load runs getall automatically when actionstring is present on a first request.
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
using RALTAFEN.Pages;
using System.IO;
using System.Text;
using System.Diagnostics;

public partial class Admin_YX_GetNewsHtml : System.Web.UI.Page
{
    /// <summary>
    /// Overwritten for each row inside SetHtml; after a run they hold the values of the last row
    /// processed.
    /// </summary>
    public string title = "", content = "", YX_Addtime = "", YX_ID = "";
    public int ViewNum;
    // 网站内容生成HTML页
    Stopwatch stw = new Stopwatch();//处理时间
    string classid = HttpContext.Current.Request["ClassId"];
    string id = HttpContext.Current.Request["Id"];
    protected void Page_Load(object sender, EventArgs e)
    {
        // A whole channel is generated inside this one request while progress is streamed to the
        // browser, so the script timeout is raised far above the default.
        Server.ScriptTimeout = 9999999;
        if (!IsPostBack && Request["actionstring"] != null)
        {
            getall();
        }
    }

    /// <summary>
    /// Called once per written file. When c is 0 it first writes progressbar.htm, which supplies
    /// setPgb. The percentage uses integer division: with t=3, c=0 gives 33 and c=2 gives 100.
    /// </summary>
    protected void processBar(int c, int t, int seconds)
    {
        if (c == 0)
        {
            string PathStr = Request.PhysicalApplicationPath + "Admin\\progressbar.htm";
            // Encoding.Default is the server's ANSI code page, so the template file is read in
            // that encoding.
            StreamReader sr = new StreamReader(PathStr, Encoding.Default);
            string strContent = sr.ReadToEnd();
            Response.Write(strContent);
            sr.Close();
            Response.Flush();
        }
        Response.Write("<script>setPgb('pgbMain'," + (c + 1) * 100 / t + "," + t + "," + seconds + ");</script>");
        Response.Flush();
    }

    private void SetHtml(string sql)
    {
        YX_sql mysql = new YX_sql();
        ArticleCMS a = new ArticleCMS();
        ChangeHope_CMS cms = new ChangeHope_CMS();
        SqlDataAdapter Adp = new SqlDataAdapter(sql, mysql.con);


        DataSet Sd = new DataSet();
        Adp.Fill(Sd, "SetMod");
        DataTable Dtb = Sd.Tables["SetMod"];
        // Started once per SetHtml call. The value passed on to processBar is
        // Elapsed.Milliseconds, the 0–999 millisecond component, not the total elapsed time.
        stw.Start();
        string exsql = "";
        string exsql2 = "";
        int newsClass = 0;
        for (int n = 0; n < Dtb.Rows.Count; n++)
        {



            DataRow datar = Dtb.Rows[n];
            title = datar["YX_NewsTitle"].ToString();
            content = datar["YX_Content"].ToString();
            YX_Addtime = datar["YX_Addtime"].ToString();
            ViewNum = Convert.ToInt32(datar["YX_ViewNum"]);
            YX_ID = datar["YX_ID"].ToString();
            newsClass = Convert.ToInt32(datar["YX_newsClass"]);


            string StrMod = "";
            System.Text.StringBuilder strHtml = new System.Text.StringBuilder();
            // The template is fetched again for every row, using ChannelID and TemplateID. The
            // ArticleCMS tag passes run on it before the article placeholders are filled.
            StrMod = a.GetArticleMob("ArticleContent", Convert.ToInt32(Request["ChannelID"]), a.TemplateID());
            StrMod = a.GetUserTag(StrMod);  //调用自定义标签
            StrMod = a.ReplaceHtmlTag(StrMod);//调用Html替代
            StrMod = a.GetStaticTag(StrMod);  //调用系统标签
            // Looks up the category name and its channel. If the channel is found, the name
            // becomes a link to that channel's ArticleList filtered by this class; otherwise it
            // stays plain text. It is empty if the category row is missing.
            string yx = "select yx_classname,yx_channelclass from YX_Article_CMSClass where  yx_id=" + newsClass + "";
            SqlDataReader r = mysql.Re_dr(yx);
            string n_class = "";
            string n_class2 = "";
            if (r.Read())
            {
                n_class2 = r["yx_channelclass"].ToString();
                n_class = r["yx_classname"].ToString();
            }
            r.Close();
            yx = "select yx_channeldir from YX_Channel where yx_id='" + n_class2 + "'";
            r = mysql.Re_dr(yx);
            if (r.Read())
            {
                n_class = "<a href=../" + r["yx_channeldir"].ToString() + "/ArticleList.aspx?Flag=1&ClassId=" + newsClass + " target=_blank>" + n_class + "</a>";
            }
            r.Close();
            StrMod = StrMod.Replace("{$News_title$}", title);
            StrMod = StrMod.Replace("{$News_Addtime$}", YX_Addtime);
            StrMod = StrMod.Replace("{$News_ReadNums$}", ViewNum.ToString());
            StrMod = StrMod.Replace("{$News_Content$}", content);
            StrMod = StrMod.Replace("{$News_ID$}", YX_ID);
            StrMod = StrMod.Replace("{$News_newtitle$}", n_class);

            // This second set of tag passes runs after the row's values are inserted, so it also
            // sees text that came from the article and the category link.
            StrMod = cms.GetUserTag(StrMod);  //调用自定义标签
            StrMod = cms.ReplaceHtmlTag(StrMod);//调用Html替代
            StrMod = cms.GetStaticTag(StrMod);  //调用系统标签
            // Previous means the nearest lower YX_ID with YX_NewsSH=1 in the same category; the
            // next query takes the nearest higher one. Each title is cut by newstr to 18 and
            // followed by "...".
            exsql = "select top 1 YX_ID,YX_NewsTitle,YX_Addtime,YX_NewsClass from YX_CMSArticle where YX_NewsSH=1 and YX_ID<" + Convert.ToInt32(YX_ID) + " and YX_newsClass=" + newsClass + " order by YX_ID desc";
            SqlDataReader dr = mysql.Re_dr(exsql);
            if (dr.Read())
            {
                // The file name follows the same rule as strLocation below, so the links point at
                // pages this loop writes. For an add time of 2020-03-04 05:06:07 and ID 42, the
                // input to EncrypFileName is "07-06-05-04-03-42". The year is not part of it, and
                // hh is the 12-hour clock.
                exsql2 = "上一条：<a href=" + cms.Hope_SitUrl + "Html\\" + cms.EncrypFileName(Convert.ToDateTime(dr["YX_Addtime"]).ToString("ss-mm-hh-dd-MM") + "-" + dr["YX_ID"]) + ".htm>" + (ChangeHope_fc.newstr(dr[1].ToString(), 18)) + "...</a>";
            }
            else
            {
                exsql2 = "上一条没有了。";
            }
            StrMod = StrMod.Replace("{$Show_PrvTitle$}", exsql2);
            dr.Close();
            exsql = "select top 1 YX_ID,YX_NewsTitle,YX_Addtime,YX_NewsClass from YX_CMSArticle where YX_NewsSH=1 and YX_ID>" + Convert.ToInt32(YX_ID) + " and YX_newsClass=" + newsClass + " order by YX_ID asc";
            dr = mysql.Re_dr(exsql);
            if (dr.Read())
            {
                exsql2 = "下一条：<a href=" + cms.Hope_SitUrl + "Html\\" + cms.EncrypFileName(Convert.ToDateTime(dr["YX_Addtime"]).ToString("ss-mm-hh-dd-MM") + "-" + dr["YX_ID"]) + ".htm>" + (ChangeHope_fc.newstr(dr[1].ToString(), 18)) + "...</a>";
            }
            else
            {
                exsql2 = "下一条没有了。";
            }
            StrMod = StrMod.Replace("{$Show_NextTitle$}", exsql2);
            dr.Close();
            dr.Dispose();
            strHtml.Append(StrMod);
            // The skin placeholder is replaced last, on the final assembled text.
            strHtml.Replace("{$Hope_Skin$}", a.SitSkinName());
            // MapPath("../") resolves to the parent of the Admin folder, the same Html folder the
            // previous/next links point to.
            string strLocation = Server.MapPath("../") + "Html\\" + cms.EncrypFileName(Convert.ToDateTime(datar["YX_Addtime"]).ToString("ss-mm-hh-dd-MM") + "-" + datar["YX_ID"]) + ".htm";
            cms.SetHtml(strHtml, strLocation);
            processBar(n, Dtb.Rows.Count, stw.Elapsed.Milliseconds);
        }
        stw.Stop();
        mysql.Close();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        string agstart = TextBox1.Text;
        string agend = TextBox2.Text;
        // Check_num is called on both inputs. Convert.ToInt32 then needs numeric text and throws
        // FormatException otherwise.
        ChangeHope_fc.Check_num(agstart);		//新增语句
        ChangeHope_fc.Check_num(agend);			//新增语句
        string exsql;
        // Both bounds are exclusive: 10 and 20 select IDs 11 to 19. All columns are selected.
        exsql = "select * from YX_CMSArticle where YX_ID>" + Convert.ToInt32(agstart) + " and YX_ID<" + Convert.ToInt32(agend) + " and YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]);
        SetHtml(exsql);
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        string exsql = "";
        // Takes every article in the channel, whatever its default_html flag.
        exsql = "Select YX_ID,YX_NewsTitle,YX_Content,YX_Addtime,YX_ViewNum,YX_newsClass from YX_CMSArticle where  YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";
        SetHtml(exsql);
    }

    protected void Button3_Click(object sender, EventArgs e)
    {
        string dateTime1 = Request["TextBox3"];
        string dateTime2 = Request["TextBox4"];
        string exsql = "";
        // The dates are read straight from the posted fields, with single quotes doubled and null
        // treated as empty. BETWEEN includes both end dates.
        exsql = "Select YX_ID,YX_NewsTitle,YX_Content,YX_Addtime,YX_ViewNum,YX_newsClass from YX_CMSArticle where YX_Addtime between '" + (dateTime1 ?? "").Replace("'", "''") + "' and '" + (dateTime2 ?? "").Replace("'", "''") + "' and  YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";
        SetHtml(exsql);
    }

    public void getall()
    {
        string exsql = "";
        exsql = "Select YX_ID,YX_NewsTitle,YX_Content,YX_Addtime,YX_ViewNum,YX_newsClass from YX_CMSArticle where YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";
        // The flag is set before generation, so every row in the channel is marked even if SetHtml
        // stops partway.
        string markSql = "update YX_CMSArticle set default_html=1 where YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + " and default_html=0";
        YX_sql sql = new YX_sql();
        sql.YX_ExecSql(markSql);
        SetHtml(exsql);
    }

    protected void Button4_Click(object sender, EventArgs e)
    {
        string exsql = "";
        exsql = "Select YX_ID,YX_NewsTitle,YX_Content,YX_Addtime,YX_ViewNum,YX_newsClass from YX_CMSArticle where YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + " and default_html=0";
        string markSql = "update YX_CMSArticle set default_html=1 where YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + " and default_html=0";
        YX_sql sql = new YX_sql();
        // Only unflagged rows are generated, and they are flagged afterwards. If SetHtml throws,
        // the update never runs and the same rows are picked up on the next click.
        SetHtml(exsql);
        sql.YX_ExecSql(markSql);
    }
}
