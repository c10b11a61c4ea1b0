/*
 * Holds one news item and moves it between its properties and a row of YX_News. AddNews and
 * updatenews both use the private Exec, which binds every property as a parameter and runs the
 * given statement on a new YX_sql connection. retNews reads one row by id into the properties.
 */
using System;
using System.Data.SqlClient;

namespace ChangeHope
{
    /// <summary>一条新闻（表 YX_News）</summary>
    public class ChangeHopeNews
    {
        /// <summary>标题</summary>
        public string YXnestitle { get; set; }
        /// <summary>所属新闻分类 YX_NewsClass.YX_ID</summary>
        public int YXnewsclass { get; set; }
        /// <summary>1 为已审核（发布）</summary>
        public int YXNewsSH { get; set; }
        /// <summary>图片地址</summary>
        public string YXPicUrl { get; set; }
        /// <summary>1 为图片新闻</summary>
        public int YXShowPic { get; set; }
        /// <summary>推荐</summary>
        public int YXStat1 { get; set; }
        /// <summary>热点</summary>
        public int YXStat2 { get; set; }
        /// <summary>头条</summary>
        public int YXStat3 { get; set; }
        /// <summary>浏览次数</summary>
        public int YXViewNum { get; set; }
        /// <summary>内容</summary>
        public string YXContent1 { get; set; }
        /// <summary>发布时间</summary>
        public DateTime YXAddtime { get; set; }

        /// <summary>添加一条新闻</summary>
        public void AddNews()
        {
            // AddNews passes 0 as id only because Exec always binds @id; the insert text never
            // refers to it.
            Exec("insert into YX_News (YX_NewsTitle,YX_NewsClass,YX_NewsSH,YX_PicUrl,YX_ShowPic,YX_Stat1,YX_Stat2,YX_Stat3,YX_ViewNum,YX_Content,YX_Addtime) values (@title,@class,@sh,@pic,@showpic,@stat1,@stat2,@stat3,@viewnum,@content,@addtime)", 0);
        }

        /// <summary>修改新闻 id（浏览次数不变）</summary>
        public void updatenews(int id)
        {
            // @viewnum is bound by Exec but not used in this text, which is why the stored view
            // count stays the same.
            Exec("update YX_News set YX_NewsTitle=@title,YX_NewsClass=@class,YX_NewsSH=@sh,YX_PicUrl=@pic,YX_ShowPic=@showpic,YX_Stat1=@stat1,YX_Stat2=@stat2,YX_Stat3=@stat3,YX_Content=@content,YX_Addtime=@addtime where YX_ID=@id", id);
        }

        /// <summary>读出新闻 id 的各项；没有该新闻时各项不变</summary>
        public void retNews(int id)
        {
            YX_sql db = new YX_sql();
            SqlCommand cmd = new SqlCommand("select * from YX_News where YX_ID=@id", db.con);
            cmd.Parameters.AddWithValue("@id", id);
            db.Open();
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                YXnestitle = dr["YX_NewsTitle"].ToString();
                // These columns go straight through Convert, so a NULL in any numeric or date
                // column makes the read throw instead of giving 0.
                YXnewsclass = Convert.ToInt32(dr["YX_NewsClass"]);
                YXNewsSH = Convert.ToInt32(dr["YX_NewsSH"]);
                YXPicUrl = dr["YX_PicUrl"].ToString();
                YXShowPic = Convert.ToInt32(dr["YX_ShowPic"]);
                YXStat1 = Convert.ToInt32(dr["YX_Stat1"]);
                YXStat2 = Convert.ToInt32(dr["YX_Stat2"]);
                YXStat3 = Convert.ToInt32(dr["YX_Stat3"]);
                YXViewNum = Convert.ToInt32(dr["YX_ViewNum"]);
                YXContent1 = dr["YX_Content"].ToString();
                YXAddtime = Convert.ToDateTime(dr["YX_Addtime"]);
            }
            dr.Close();
            db.Close();
        }

        private void Exec(string sql, int id)
        {
            YX_sql db = new YX_sql();
            SqlCommand cmd = new SqlCommand(sql, db.con);
            // Null strings are bound as DBNull and stored as NULL. A plain null would count as a
            // parameter that was not supplied.
            cmd.Parameters.AddWithValue("@title", (object)YXnestitle ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@class", YXnewsclass);
            cmd.Parameters.AddWithValue("@sh", YXNewsSH);
            cmd.Parameters.AddWithValue("@pic", (object)YXPicUrl ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@showpic", YXShowPic);
            cmd.Parameters.AddWithValue("@stat1", YXStat1);
            cmd.Parameters.AddWithValue("@stat2", YXStat2);
            cmd.Parameters.AddWithValue("@stat3", YXStat3);
            cmd.Parameters.AddWithValue("@viewnum", YXViewNum);
            cmd.Parameters.AddWithValue("@content", (object)YXContent1 ?? DBNull.Value);
            // YXAddtime must be set before AddNews or updatenews. An unset DateTime holds
            // DateTime.MinValue, which lies below the range of the SQL datetime type that
            // AddWithValue infers, so the command fails.
            cmd.Parameters.AddWithValue("@addtime", YXAddtime);
            cmd.Parameters.AddWithValue("@id", id);
            db.Open();
            cmd.ExecuteNonQuery();
            db.Close();
        }
    }
}
