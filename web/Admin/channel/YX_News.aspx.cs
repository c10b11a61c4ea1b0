/*
 * Every branch is scoped to the channel whose ChannelID is read from the query string when the
 * page object is built. The delete branch redirects to the admin list. The list branch joins each
 * article to its class name. The add form fills its class dropdown only from classes whose
 * YX_ChannelClass matches the channel, so Button1_Click can only file an article under that
 * channel's classes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using ChangeHope;

/// <summary>
/// 文章频道 ChannelID 的文章（YX_CMSArticle）：YX_FS=Admin 为列表（新的在前），YX_FS=Del 删除文章 YX_MID，
/// 否则为添加表单（标题、频道的分类、内容、审核 YX_NewsSH、推荐 YX_Stat1）
/// </summary>
public partial class Admin_channel_YX_News : System.Web.UI.Page
{
    protected int ChannelID = ChangeHope_fc.Checknumber(HttpContext.Current.Request.QueryString["ChannelID"]);

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Page.Title = Application["http"].ToString();
        ChangHope_DB DB = new ChangHope_DB();
        if (Request.QueryString["YX_FS"] == "Del")
        {
            DB.YX_ExecSql("delete from YX_CMSArticle where YX_ID=@id", new SqlParameter("@id", ChangeHope_fc.Checknumber(Request.QueryString["YX_MID"])));
            // Sending the browser to the list means refreshing the page it lands on does not
            // repeat the delete.
            Response.Redirect("YX_News.aspx?YX_FS=Admin&ChannelID=" + ChannelID);
            return;
        }
        // The list and the add form are mutually exclusive, so exactly one panel is shown per
        // request.
        Panel2.Visible = Request.QueryString["YX_FS"] == "Admin";
        Panel1.Visible = !Panel2.Visible;
        if (Panel2.Visible)
        {
            dg1.DataSource = DB.Db_ds("select a.YX_ID,a.YX_NewsTitle,a.YX_Addtime,a.YX_NewsSH,a.YX_Stat1,c.YX_ClassName from YX_CMSArticle a left join YX_Article_CMSClass c on c.YX_ID=a.YX_NewsClass"
                + " where a.YX_ChannelID=@channel order by a.YX_ID desc", "YX_CMSArticle", new SqlParameter("@channel", ChannelID)).Tables[0].DefaultView;
            dg1.DataBind();
        }
        else if (!IsPostBack)
        {
            // Filled only on first load; on postback the items and the chosen value come back from
            // view state for Button1_Click.
            classroot.DataSource = DB.Db_ds("select YX_ID,YX_ClassName from YX_Article_CMSClass where YX_ChannelClass=@channel order by YX_ID", "YX_Class", new SqlParameter("@channel", ChannelID)).Tables[0].DefaultView;
            classroot.DataBind();
            CheckBox1.Checked = true;
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        int classid = ChangeHope_fc.Checknumber(classroot.SelectedValue);
        // A class id of 0 is refused with a message, and nothing is inserted.
        if (classid == 0)
        {
            ChangeHope_fc.Show_Msg("请重新选择分类！");
            return;
        }
        // The body comes from the raw form field content1, and a missing field is stored as "".
        new YX_sql().YX_ExecSql("insert into YX_CMSArticle (YX_NewsTitle,YX_Content,YX_Addtime,YX_NewsClass,YX_ChannelID,YX_NewsSH,YX_Stat1,default_html)"
            + " values (@title,@content,@time,@class,@channel,@sh,@tj,0)",
            new SqlParameter("@title", CH2.Text), new SqlParameter("@content", Request.Form["content1"] ?? ""), new SqlParameter("@time", DateTime.Now),
            new SqlParameter("@class", classid), new SqlParameter("@channel", ChannelID),
            new SqlParameter("@sh", CheckBox1.Checked ? 1 : 0), new SqlParameter("@tj", CH14.Checked ? 1 : 0));
        ChangeHope_fc.Show_Msg("添加文章成功！", "YX_News.aspx?ChannelID=" + ChannelID);
    }

    /// <summary>标记为 1 时红色，否则灰色</summary>
    public string Ret_stat(int bs, string str)
    {
        return "<span style='color:" + (bs == 1 ? "red" : "#cccccc") + "'>" + str + "</span>";
    }
}
