/*
 * Article-channel layer over ChangeHope_CMS. It looks up page templates per channel, works out the
 * current channel from the request directory, and expands the article function tags into HTML
 * lists. ReplaceHtmlTag gives ReplaceFunctionTags a callback that maps four tag names to the
 * Hope_Article methods and parses each argument as an integer. All the article lists end in
 * ArticleTable, which shows only approved articles, newest first. The links it builds start with
 * the literal {$Hope_SitUrl$} tag rather than a resolved address.
 */
using System;
using System.Data.SqlClient;
using ChangeHope;

namespace RALTAFEN.Pages
{
    /// <summary>文章频道的模板：频道自己的页面模板、所在频道、文章频道的自定义标签与文章函数标签；系统标签、模板编号与皮肤同商城（ChangeHope_CMS）</summary>
    public class ArticleCMS : ChangeHope_CMS
    {
        /// <summary>频道 channelId 在模板 tempId 中名为 name 的页面模板，没有时为空串</summary>
        public string GetArticleMob(string name, int channelId, int tempId)
        {
            // The query binds name, channel and template together, so one page name can have a
            // separate template for each channel and each template set.
            return Text("select YX_ModelContent from YX_SitModel where YX_ModelName=@name and YX_ChannelID=@channel and YX_TempID=@temp",
                new SqlParameter("@name", name), new SqlParameter("@channel", channelId), new SqlParameter("@temp", tempId));
        }

        /// <summary>
        /// 当前页面所在的频道：请求路径的目录（如 /Article/ArticleList.aspx 的 Article）为 YX_Channel.YX_ChannelDir 的频道编号；
        /// 根目录的页面为目录为空的商城频道；不在任何频道目录时为 0
        /// </summary>
        public int Dir_ID()
        {
            string path = System.Web.HttpContext.Current.Request.AppRelativeCurrentExecutionFilePath;
            // This keeps the path up to its last slash, then strips the ~ and the slashes. For
            // example, ~/Article/ArticleList.aspx gives Article, and ~/Default.aspx gives an empty
            // string.
            string dir = path.Substring(0, path.LastIndexOf('/') + 1).TrimStart('~').Trim('/');
            // The looked-up value passes through Checknumber, so any result that is not a digit
            // string becomes 0.
            return ChangeHope_fc.Checknumber(Text("select YX_ID from YX_Channel where YX_ChannelDir=@dir", new SqlParameter("@dir", dir)));
        }

        /// <summary>
        /// 自定义标签：文章频道（yx_Channelmode=1）的标签，把 {$标签名$} 换成标签内容；商城频道的标签由 ChangeHope_CMS.GetUserTag 替换
        /// </summary>
        public new string GetUserTag(string temp)
        {
            // The method is declared new rather than override, so a call through a ChangeHope_CMS
            // reference runs the base version instead.
            return GetUserTag(temp, 1);
        }

        /// <summary>
        /// 文章的函数标签 {#函数名*参数#}：Hope_ArticleClass*频道（0 为当前频道）分类列表，Hope_ArticleList*分类,条数,标题字数
        /// 最新文章（分类为 0 时取地址里的 ClassId，没有时为当前频道），Hope_ArticleTj*条数,标题字数 当前频道的推荐文章，
        /// Hope_ArticleSearch*条数,标题字数 当前频道标题含地址里关键字 key 的文章；其他标签原样留给 ChangeHope_CMS.ReplaceHtmlTag；参数不对时换成提示
        /// </summary>
        public new string ReplaceHtmlTag(string temp)
        {
            // As with GetUserTag, new hides the base method, so only calls typed as ArticleCMS
            // reach this version.
            return ReplaceFunctionTags(temp, delegate (string name, string[] p)
            {
                switch (name)
                {
                    // Arguments are positional. For example, Hope_ArticleList*5,10,20 means class
                    // 5, ten articles, and titles cut to 20 characters.
                    case "Hope_ArticleClass": return Hope_ArticleClass(Convert.ToInt32(p[0]));
                    case "Hope_ArticleList": return Hope_ArticleList(Convert.ToInt32(p[0]), Convert.ToInt32(p[1]), Convert.ToInt32(p[2]));
                    case "Hope_ArticleTj": return Hope_ArticleTj(Convert.ToInt32(p[0]), Convert.ToInt32(p[1]));
                    case "Hope_ArticleSearch": return Hope_ArticleSearch(Convert.ToInt32(p[0]), Convert.ToInt32(p[1]));
                    default: return null;
                }
            });
        }

        /// <summary>频道 channelID（0 为当前频道）的文章分类，链接到该频道目录的 ArticleList.aspx</summary>
        public string Hope_ArticleClass(int channelID)
        {
            // A channel of 0 falls back to the channel derived from the directory, which is itself
            // 0 outside any channel directory.
            if (channelID == 0) channelID = Dir_ID();
            System.Text.StringBuilder sb = new System.Text.StringBuilder("<ul class=\"articleclass\">");
            // Each class links under its own channel's directory, taken from the join, not under
            // the current page's directory.
            foreach (System.Data.DataRow dr in Table("select a.YX_ID,a.YX_ClassName,c.YX_ChannelDir from YX_Article_CMSClass a inner join YX_Channel c on c.YX_ID=a.YX_ChannelClass"
                + " where a.YX_ChannelClass=" + channelID + " order by a.YX_ID").Rows)
                sb.Append("<li><a href=\"{$Hope_SitUrl$}" + dr["YX_ChannelDir"] + "/ArticleList.aspx?ClassId=" + dr["YX_ID"] + "\">" + System.Web.HttpUtility.HtmlEncode(dr["YX_ClassName"].ToString()) + "</a></li>");
            return sb.Append("</ul>").ToString();
        }

        /// <summary>已审核（YX_NewsSH=1）的文章，新的在前：分类 classID；为 0 时取地址里的 ClassId，没有时为当前频道的全部文章</summary>
        public string Hope_ArticleList(int classID, int num, int len)
        {
            // Request's indexer checks the query string, form, cookies and server variables in
            // turn, so ClassId can come from any of them.
            if (classID == 0) classID = ChangeHope_fc.Checknumber(System.Web.HttpContext.Current.Request["ClassId"]);
            // With a class, the filter is on the class alone; without one, it is on the current
            // channel. For example, ClassId=7 gives a.YX_NewsClass=7.
            return ArticleTable(num, classID != 0 ? "a.YX_NewsClass=" + classID : "a.YX_ChannelID=" + Dir_ID(), len, "暂无文章");
        }

        /// <summary>当前频道已审核的推荐文章（YX_Stat1=1），新的在前</summary>
        public string Hope_ArticleTj(int num, int len)
        {
            return ArticleTable(num, "a.YX_ChannelID=" + Dir_ID() + " and a.YX_Stat1=1", len, "暂无推荐文章");
        }

        /// <summary>搜索：当前频道里标题含地址里关键字 key 的已审核文章，新的在前</summary>
        public string Hope_ArticleSearch(int num, int len)
        {
            string key = System.Web.HttpContext.Current.Request["key"] ?? "";
            // The keyword is bound as a parameter wrapped in % wildcards, so key=shoe matches any
            // title containing shoe. An empty key matches every title in the channel.
            return ArticleTable(num, "a.YX_ChannelID=" + Dir_ID() + " and a.YX_NewsTitle like @key", len,
                "没有找到与“" + System.Web.HttpUtility.HtmlEncode(key) + "”相关的文章", new SqlParameter("@key", "%" + key + "%"));
        }

        /// <summary>文章列表：标题取前 len 字，链接到所属频道目录的 ArticleContent.aspx，后附发布日期；没有文章时为 none</summary>
        private string ArticleTable(int num, string where, int len, string none, params SqlParameter[] ps)
        {
            // num goes directly into TOP, so 0 returns no rows and the none text. Each caller's
            // condition is joined to YX_NewsSH=1 with AND.
            System.Data.DataTable dt = Table("select top " + num + " a.YX_ID,a.YX_NewsTitle,a.YX_Addtime,c.YX_ChannelDir from YX_CMSArticle a inner join YX_Channel c on c.YX_ID=a.YX_ChannelID"
                + " where a.YX_NewsSH=1 and " + where + " order by a.YX_ID desc", ps);
            System.Text.StringBuilder sb = new System.Text.StringBuilder("<ul class=\"articlelist\">");
            foreach (System.Data.DataRow dr in dt.Rows)
                sb.Append("<li><a href=\"{$Hope_SitUrl$}" + dr["YX_ChannelDir"] + "/ArticleContent.aspx?Id=" + dr["YX_ID"] + "\">" + Cut(dr["YX_NewsTitle"].ToString(), len)
                    + "</a> <span>(" + Convert.ToDateTime(dr["YX_Addtime"]).ToString("yyyy-MM-dd") + ")</span></li>");
            // The none text goes inside the same ul, so the markup has the same shape with or
            // without articles.
            if (dt.Rows.Count == 0) sb.Append("<li>" + none + "</li>");
            return sb.Append("</ul>").ToString();
        }
    }
}
