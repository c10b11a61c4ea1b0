/*
 * Edits the page templates of one channel within the template in use. Every request lists the
 * YX_SitModel pages that match ChannelID and the current template id. A nonzero YX_MID shows
 * Panel1, which on first load is filled from that page after checking it belongs to the channel.
 * Button1_Click saves only the content, leaving the name unchanged, and reloads the same page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using ChangeHope;

/// <summary>
/// 频道 ChannelID 在当前模板（YX_WebInfo.YX_TempID）中的页面模板（YX_SitModel）：按页名列出，
/// YX_MID 为打开的一页，在文本框里修改后保存；channel/ 与 product/ 的模版管理共用
/// </summary>
public partial class Admin_channel_YX_Admin_SitModel : System.Web.UI.Page
{
    protected int ChannelID = ChangeHope_fc.Checknumber(HttpContext.Current.Request.QueryString["ChannelID"]);
    int YX_MID = ChangeHope_fc.Checknumber(HttpContext.Current.Request.QueryString["YX_MID"]);

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Page.Title = Application["http"].ToString();
        ChangHope_DB DB = new ChangHope_DB();
        // Filtering by TemplateID limits the list to pages of the active template, so pages copied
        // for other templates are not listed.
        dg1.DataSource = DB.Db_ds("select YX_ID,YX_ModelName from YX_SitModel where YX_ChannelID=@channel and YX_TempID=@temp order by YX_ModelName", "YX_SitModel",
            new SqlParameter("@channel", ChannelID), new SqlParameter("@temp", new ChangeHope_CMS().TemplateID())).Tables[0].DefaultView;
        dg1.DataBind();
        Panel1.Visible = YX_MID != 0;
        // The page is loaded only on first load, so on postback the edited content stays in the
        // textarea for Button1_Click to read.
        if (Panel1.Visible && !IsPostBack)
        {
            // Because of the channel condition, an id from another channel returns no row and
            // shows the error message.
            DataTable dt = DB.Db_ds("select * from YX_SitModel where YX_ID=@id and YX_ChannelID=@channel", "YX_Model",
                new SqlParameter("@id", YX_MID), new SqlParameter("@channel", ChannelID)).Tables[0];
            if (dt.Rows.Count == 0)
            {
                ChangeHope_fc.Show_Msg("参数错误！");
                return;
            }
            YX_ModelName.Text = dt.Rows[0]["YX_ModelName"].ToString();
            YX_ModelContent.Value = dt.Rows[0]["YX_ModelContent"].ToString();
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // The update repeats the channel condition, so a YX_MID from another channel changes no
        // row.
        new YX_sql().YX_ExecSql("update YX_SitModel set YX_ModelContent=@content where YX_ID=@id and YX_ChannelID=@channel",
            new SqlParameter("@content", YX_ModelContent.Value), new SqlParameter("@id", YX_MID), new SqlParameter("@channel", ChannelID));
        ChangeHope_fc.Show_Msg("操作成功！", "YX_Admin_SitModel.aspx?ChannelID=" + ChannelID + "&YX_MID=" + YX_MID);
    }
}
