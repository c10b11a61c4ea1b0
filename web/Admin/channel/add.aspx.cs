/*
 * Manages the article classes of one channel. YX_FS=Del deletes the class's articles, then the
 * class itself, and redirects to the list. action=add shows only the form in Panel1. Otherwise
 * Panel2 lists the classes whose YX_ChannelClass equals ChannelID. Button1_Click inserts a class
 * under the channel and returns to the form.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using ChangeHope;

/// <summary>
/// 文章频道的分类（YX_Article_CMSClass，YX_ChannelClass 为频道编号 ChannelID）：action=add 为添加表单，
/// 否则为该频道的分类列表；YX_FS=Del 删除分类 YX_MID 及其文章
/// </summary>
public partial class Admin_channel_add : System.Web.UI.Page
{
    protected int ChannelID = ChangeHope_fc.Checknumber(HttpContext.Current.Request.QueryString["ChannelID"]);

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Page.Title = Application["http"].ToString();
        if (Request.QueryString["YX_FS"] == "Del")
        {
            int id = ChangeHope_fc.Checknumber(Request.QueryString["YX_MID"]);
            YX_sql Exsql = new YX_sql();
            // Articles are deleted first, matched by YX_NewsClass, so none is left pointing at the
            // removed class.
            Exsql.YX_ExecSql("delete from YX_CMSArticle where YX_NewsClass=@id", new SqlParameter("@id", id));
            Exsql.YX_ExecSql("delete from YX_Article_CMSClass where YX_ID=@id", new SqlParameter("@id", id));
            Response.Redirect("add.aspx?ChannelID=" + ChannelID);
            return;
        }
        // Exactly one panel is visible, and the grid is queried only when the list panel shows.
        Panel1.Visible = Request.QueryString["action"] == "add";
        Panel2.Visible = !Panel1.Visible;
        if (Panel2.Visible)
        {
            ChangHope_DB DB = new ChangHope_DB();
            dg1.DataSource = DB.Db_ds("select * from YX_Article_CMSClass where YX_ChannelClass=@channel order by YX_ID", "YX_Class", new SqlParameter("@channel", ChannelID)).Tables[0].DefaultView;
            dg1.DataBind();
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        new YX_sql().YX_ExecSql("insert into YX_Article_CMSClass (YX_ClassName,YX_ChannelClass) values (@name,@channel)",
            new SqlParameter("@name", ClassName.Text), new SqlParameter("@channel", ChannelID));
        // Redirecting back to action=add lets several classes be entered one after another.
        ChangeHope_fc.Show_Msg("操作成功！", "add.aspx?action=add&ChannelID=" + ChannelID);
    }
}
