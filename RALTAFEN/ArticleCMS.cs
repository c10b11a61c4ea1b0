using System;
using System.Data.SqlClient;
using ChangeHope;

namespace RALTAFEN.Pages
{
    /// <summary>文章频道的模板：频道自己的页面模板，标签与皮肤同商城（ChangeHope_CMS）</summary>
    public class ArticleCMS : ChangeHope_CMS
    {
        /// <summary>频道 channelId 在模板 tempId 中名为 name 的页面模板，没有时为空串</summary>
        public string GetArticleMob(string name, int channelId, int tempId)
        {
            YX_sql db = new YX_sql();
            SqlCommand cmd = new SqlCommand("select YX_ModelContent from YX_SitModel where YX_ModelName=@name and YX_ChannelID=@channel and YX_TempID=@temp", db.con);
            cmd.Parameters.AddWithValue("@name", name);
            cmd.Parameters.AddWithValue("@channel", channelId);
            cmd.Parameters.AddWithValue("@temp", tempId);
            db.Open();
            object o = cmd.ExecuteScalar();
            db.Close();
            return o == null ? "" : o.ToString();
        }
    }
}
