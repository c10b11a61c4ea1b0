/*
 * Builds front-end pages from stored templates. GetAllTag loads the current template's page, then
 * replaces custom label tags, function tags and system tags in that order, and finally the skin
 * directory. Label contents can themselves contain function and system tags because labels are
 * expanded first. Function tags are parsed by ReplaceFunctionTags and sent to the Hope_ methods,
 * which query the database and return HTML. Some of that HTML still contains {$Hope_SitUrl$} for
 * GetStaticTag to fill. The remaining members are helpers for paging links, credit icons, QQ
 * links, region names, static file names and writing HTML files; Table and Text run parameterized
 * queries on a fresh YX_sql.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ChangeHope
{
    /// <summary>前台模板与网站信息</summary>
    public class ChangeHope_CMS
    {
        /// <summary>网站当前使用的模板编号</summary>
        public int TemplateID()
        {
            return new YX_sql().YX_Execint("select YX_TempID from YX_WebInfo");
        }

        /// <summary>网站名称</summary>
        public string Hope_Title
        {
            get { return ChangHope_DB.Retint("select YX_WebName from YX_WebInfo"); }
        }

        /// <summary>当前页面的新闻分类编号（Show_ModeNews 设置）；新闻列表标签的分类为 0 时用它，为 0 时列出全部新闻</summary>
        public int _ClassID;

        /// <summary>
        /// 读取模板页：模板表 YX_SitModel 中当前模板（tempID，即 YX_WebInfo.YX_TempID）商城频道（YX_Channel.yx_Channelmode=0）
        /// 名为 pageName 的一行的内容；没有这一行时为空串
        /// </summary>
        public string GetMob(string pageName, int tempID)
        {
            // top 1 with order by YX_ID picks the lowest-ID row when several mall channels of the
            // template have a page with the same name.
            return Text("select top 1 YX_ModelContent from YX_SitModel where YX_ModelName=@Name and YX_TempID=@TempID"
                + " and YX_ChannelID in (select YX_ID from YX_Channel where yx_Channelmode=0) order by YX_ID",
                new SqlParameter("@Name", pageName), new SqlParameter("@TempID", tempID));
        }

        /// <summary>当前模板的页 pageName，依次替换自定义标签、函数标签、系统标签和 {$Hope_Skin$}</summary>
        public string GetAllTag(string pageName)
        {
            // The order matters. Labels go first so that tags inside their contents are expanded.
            // System tags come after function tags so that {$Hope_SitUrl$} in generated HTML is
            // filled.
            string temp = GetMob(pageName, TemplateID());
            temp = GetUserTag(temp);
            temp = ReplaceHtmlTag(temp);
            temp = GetStaticTag(temp);
            // The skin directory is replaced last, so {$Hope_Skin$} coming from labels or
            // generated HTML is also filled.
            return temp.Replace("{$Hope_Skin$}", SitSkinName());
        }

        /// <summary>
        /// 自定义标签：表 YX_Label 中商城频道的每个标签，把模板里的 {$标签名$} 换成标签内容；
        /// 内容里可以再写函数标签和系统标签，由随后的 ReplaceHtmlTag、GetStaticTag 替换
        /// </summary>
        public string GetUserTag(string temp)
        {
            return GetUserTag(temp, 0);
        }

        /// <summary>
        /// 函数标签 {#函数名*参数#}：参数为以逗号分隔的数字（见 GetTagID），换成函数生成的 HTML；
        /// 不认识的函数名原样留下；参数不对时换成提示
        /// </summary>
        public string ReplaceHtmlTag(string temp)
        {
            // Each case converts the parameters it needs by index. Too few parameters raise
            // IndexOutOfRangeException and a non-number raises FormatException;
            // ReplaceFunctionTags catches both and writes its notice into the page.
            return ReplaceFunctionTags(temp, delegate (string name, string[] p)
            {
                switch (name)
                {
                    case "Hope_ShowPro": return Hope_ShowPro(Convert.ToInt32(p[0]), Convert.ToInt32(p[1]), Convert.ToInt32(p[2]));
                    case "Hope_ProList": return Hope_ProList(Convert.ToInt32(p[0]), Convert.ToInt32(p[1]), Convert.ToInt32(p[2]), Convert.ToInt32(p[3]));
                    case "Hope_SearchPro": return Hope_SearchPro(Convert.ToInt32(p[0]), Convert.ToInt32(p[1]), Convert.ToInt32(p[2]));
                    case "Hope_ClassList": return Hope_ClassList(Convert.ToInt32(p[0]));
                    case "Hope_NewsList": return Hope_NewsList(Convert.ToInt32(p[0]), Convert.ToInt32(p[1]), Convert.ToInt32(p[2]));
                    case "Hope_LiPin": return Hope_LiPin(Convert.ToInt32(p[0]), Convert.ToInt32(p[1]));
                    case "Hope_Inves": return Hope_Inves(Convert.ToInt32(p[0]));
                    // Returning null tells ReplaceFunctionTags to keep the tag text unchanged.
                    default: return null;
                }
            });
        }

        /// <summary>把每个函数标签 {#函数名*参数#} 换成 tag(函数名, 参数) 的结果；结果为 null（不认识的函数名）时原样留下；参数不对时换成提示</summary>
        protected string ReplaceFunctionTags(string temp, Func<string, string[], string> tag)
        {
            // The lazy .*? makes "{#A*1#}x{#B*2#}" two separate matches instead of one running
            // from the first {# to the last #}. A null template is treated as "".
            return System.Text.RegularExpressions.Regex.Replace(temp ?? "", "{#(.*?)#}", delegate (System.Text.RegularExpressions.Match m)
            {
                // Example: "{#Hope_ProList*0,10,20,4#}" splits into "Hope_ProList" and
                // "0,10,20,4", which GetTagID turns into four parameters. A tag without * gets an
                // empty array.
                string[] t = m.Groups[1].Value.Split('*');
                try
                {
                    return tag(t[0], t.Length > 1 ? GetTagID(t[1]) : new string[0]) ?? m.Value;
                }
                catch (Exception e)
                {
                    // The exception message is appended to the notice, so it appears in the
                    // generated page.
                    return "可能是你" + m.Groups[1].Value + "标签的参数个数不对，请仔细检查" + e.Message;
                }
            });
        }

        /// <summary>系统标签：{$Hope_Title$} 网站名称，{$Hope_KeysWord$} 网站关键字，{$Hope_SitUrl$} 网站地址</summary>
        public string GetStaticTag(string temp)
        {
            System.Data.DataTable dt = Table("select YX_WebName,YX_KeysWord,YX_WebUrl from YX_WebInfo");
            // With no site row, the template is returned with its system tags still in place.
            if (dt.Rows.Count == 0) return temp;
            // StringBuilder.Replace replaces every occurrence, not just the first.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(temp);
            sb.Replace("{$Hope_Title$}", dt.Rows[0]["YX_WebName"].ToString());
            sb.Replace("{$Hope_KeysWord$}", dt.Rows[0]["YX_KeysWord"].ToString());
            sb.Replace("{$Hope_SitUrl$}", dt.Rows[0]["YX_WebUrl"].ToString());
            return sb.ToString();
        }

        /// <summary>函数标签的参数：以逗号分隔的各个数字，如 "0,10,20" 为 {"0","10","20"}</summary>
        public string[] GetTagID(string value)
        {
            return ChangeHope_fc.ret_Arry(value, ',');
        }

        /// <summary>当前模板的皮肤目录（YX_Template.YX_SkinDir，如 Skin/Default/），用于 {$Hope_Skin$}</summary>
        public string SitSkinName()
        {
            return ChangHope_DB.Retint("select YX_SkinDir from YX_Template where YX_ID=" + TemplateID());
        }

        /// <summary>最近浏览的商品：Cookie showpro 中的商品编号（以逗号分隔，后看的在后），最近的在前，最多 num 个，名称取前 len 字，每行 cols 个</summary>
        public string Hope_ShowPro(int num, int len, int cols)
        {
            System.Web.HttpCookie c = System.Web.HttpContext.Current.Request.Cookies["showpro"];
            System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
            // Example: cookie "12,7,12,30" with num 2 is read from the end, giving 30 then 12, and
            // stops. Entries that are 0, fail ChangeHope_fc.RteNum or repeat an earlier ID are
            // skipped.
            string[] arr = c == null ? new string[0] : ChangeHope_fc.ret_Arry(c.Value, ',');
            for (int i = arr.Length - 1; i >= 0 && ids.Count < num; i--)
                if (ChangeHope_fc.RteNum(arr[i]) && Convert.ToInt32(arr[i]) != 0 && !ids.Contains(Convert.ToInt32(arr[i]).ToString()))
                    ids.Add(Convert.ToInt32(arr[i]).ToString());
            if (ids.Count == 0) return "<div class=\"history\">你还没有浏览过商品</div>";
            System.Data.DataTable dt = Table("select YX_ID,YX_ProductName,YX_Spic,YX_ProPrice from YX_Product where YX_ID in (" + string.Join(",", ids.ToArray()) + ")");
            // IN returns rows in no set order, so the rows are copied in ids order into a table
            // with the same columns. IDs whose product no longer exists simply drop out.
            System.Data.DataTable sorted = dt.Clone();
            foreach (string id in ids)
                foreach (System.Data.DataRow dr in dt.Rows)
                    if (dr["YX_ID"].ToString() == id) sorted.ImportRow(dr);
            return ProTable(sorted, len, cols, "你还没有浏览过商品");
        }

        /// <summary>分类 classID 及其下级分类里已上架（YX_Veri=1）的商品，新的在前；classID 为 0 时取地址里的 ClassID，没有时为全部商品</summary>
        public string Hope_ProList(int classID, int num, int len, int cols)
        {
            if (classID == 0) classID = ChangeHope_fc.Checknumber(System.Web.HttpContext.Current.Request["ClassID"]);
            string sql = "select top " + num + " YX_ID,YX_ProductName,YX_Spic,YX_ProPrice from YX_Product where YX_Veri=1";
            if (classID != 0)
                sql += " and YX_Class in (select YX_ID from YX_ProductClass where YX_ID=" + classID + " or ','+YX_ParentPath+',' like '%," + classID + ",%')";
            return ProTable(Table(sql + " order by YX_ID desc"), len, cols, "该分类还没有商品");
        }

        /// <summary>搜索：名称含地址里关键字 key 的已上架商品，新的在前</summary>
        public string Hope_SearchPro(int num, int len, int cols)
        {
            // A missing key gives the pattern "%%", which matches every non-null name.
            string key = System.Web.HttpContext.Current.Request["key"] ?? "";
            System.Data.SqlClient.SqlParameter p = new System.Data.SqlClient.SqlParameter("@key", "%" + key + "%");
            System.Data.DataTable dt = Table("select top " + num + " YX_ID,YX_ProductName,YX_Spic,YX_ProPrice from YX_Product"
                + " where YX_Veri=1 and YX_ProductName like @key order by YX_ID desc", p);
            // The key is HTML-encoded before it is put into the page.
            return ProTable(dt, len, cols, "没有找到与“" + System.Web.HttpUtility.HtmlEncode(key) + "”相关的商品");
        }

        /// <summary>上级为 parentID 的商品分类（0 为一级分类），按分类顺序，链接到 ProClass.aspx</summary>
        public string Hope_ClassList(int parentID)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("<ul class=\"classlist\">");
            // YX_OrderID is a global preorder number, so sorting by it lists siblings in their
            // tree order.
            foreach (System.Data.DataRow dr in Table("select YX_ID,YX_ClassName from YX_ProductClass where YX_ParentID=" + parentID + " order by YX_RootID,YX_OrderID").Rows)
                sb.Append("<li><a href=\"{$Hope_SitUrl$}ProClass.aspx?ClassID=" + dr["YX_ID"] + "\">" + dr["YX_ClassName"] + "</a></li>");
            return sb.Append("</ul>").ToString();
        }

        /// <summary>新闻分类 classID 及其下级分类里已审核（YX_NewsSH=1）的新闻，新的在前；classID 为 0 时用 _ClassID</summary>
        public string Hope_NewsList(int classID, int num, int len)
        {
            if (classID == 0) classID = _ClassID;
            string sql = "select top " + num + " YX_ID,YX_NewsTitle,YX_Addtime from YX_News where YX_NewsSH=1";
            if (classID != 0)
                sql += " and YX_NewsClass in (select YX_ID from YX_NewsClass where YX_ID=" + classID + " or ','+YX_ParentPath+',' like '%," + classID + ",%')";
            System.Data.DataTable dt = Table(sql + " order by YX_ID desc");
            System.Text.StringBuilder sb = new System.Text.StringBuilder("<ul class=\"newslist\">");
            foreach (System.Data.DataRow dr in dt.Rows)
                sb.Append("<li>" + Cut(dr["YX_NewsTitle"].ToString(), len) + " <span>(" + Convert.ToDateTime(dr["YX_Addtime"]).ToString("yyyy-MM-dd") + ")</span></li>");
            if (dt.Rows.Count == 0) sb.Append("<li>暂无新闻</li>");
            return sb.Append("</ul>").ToString();
        }

        /// <summary>礼品（YX_Lp），新的在前，最多 num 个，名称取前 len 字</summary>
        public string Hope_LiPin(int num, int len)
        {
            System.Data.DataTable dt = Table("select top " + num + " * from YX_Lp order by YX_ID desc");
            System.Text.StringBuilder sb = new System.Text.StringBuilder("<table class=\"lipin\"><tr><th></th><th>礼品</th><th>价格</th><th>所需积分</th><th>数量</th></tr>");
            foreach (System.Data.DataRow dr in dt.Rows)
                sb.Append("<tr><td><img src=\"" + dr["YX_LpPic"] + "\" width=\"80\" height=\"80\"></td><td>" + Cut(dr["YX_LpName"].ToString(), len)
                    + "</td><td>" + dr["YX_LpPrie"] + "</td><td>" + dr["YX_LpJF"] + "</td><td>" + dr["YX_LpNum"] + "</td></tr>");
            // colspan 5 spans the five header columns.
            if (dt.Rows.Count == 0) sb.Append("<tr><td colspan=\"5\">暂无礼品</td></tr>");
            return sb.Append("</table>").ToString();
        }

        /// <summary>网站调查：YX_Inves 的各项，单选框 rad 与按钮 DC 提交到 Default.aspx；showNum 为 1 时在各项后显示票数</summary>
        public string Hope_Inves(int showNum)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("<form method=\"post\" action=\"{$Hope_SitUrl$}Default.aspx\" class=\"inves\">");
            // Each radio button's value is the option's YX_ID; the form posts the choice as rad.
            foreach (System.Data.DataRow dr in Table("select YX_ID,YX_InvesName,YX_OkNum from YX_Inves order by YX_ID").Rows)
                sb.Append("<div><input type=\"radio\" name=\"rad\" value=\"" + dr["YX_ID"] + "\">" + dr["YX_InvesName"]
                    + (showNum == 1 ? " (" + dr["YX_OkNum"] + "票)" : "") + "</div>");
            return sb.Append("<input type=\"submit\" name=\"DC\" value=\"投票\"></form>").ToString();
        }

        /// <summary>分页链接：startnum 为本页第一条的序号（从 0 起），maxnum 为总条数，每页 pagesize 条；链接保留地址里的其他参数，只换 startnum</summary>
        public string Pager1(int startnum, int maxnum, int pagesize)
        {
            System.Web.HttpRequest r = System.Web.HttpContext.Current.Request;
            string url = r.Path + "?";
            foreach (string k in r.QueryString.AllKeys)
                if (k != null && k != "startnum") url += k + "=" + System.Web.HttpUtility.UrlEncode(r.QueryString[k]) + "&";
            url += "startnum=";
            // Example: maxnum 45 and pagesize 10 give 5 pages. startnum 20 is page 3, with
            // previous 10, next 30 and last (5-1)*10=40. A maxnum of 0 still shows one page, and
            // pagesize must be positive.
            int pages = maxnum == 0 ? 1 : (maxnum + pagesize - 1) / pagesize;
            int page = startnum / pagesize + 1;
            string s = "共" + maxnum + "条 第" + page + "/" + pages + "页 ";
            // Links appear only where they lead somewhere; on the first or last page the words are
            // plain text.
            s += page > 1 ? "<a href=\"" + url + "0\">首页</a> <a href=\"" + url + (startnum - pagesize) + "\">上一页</a> " : "首页 上一页 ";
            s += page < pages ? "<a href=\"" + url + (startnum + pagesize) + "\">下一页</a> <a href=\"" + url + (pages - 1) * pagesize + "\">尾页</a>" : "下一页 尾页";
            return s;
        }

        /// <summary>提示后转到 url，并结束输出</summary>
        public static void Show_Msg(string msg, string url)
        {
            ChangeHope_fc.Show_Msg(msg, url);
        }

        /// <summary>信用等级图标：信用积分 4 分起为 1 级，11、41、91、151、251、501、1001、2001、5001 分起依次升一级；不到 4 分为空</summary>
        public string credit(int score)
        {
            int[] levels = { 4, 11, 41, 91, 151, 251, 501, 1001, 2001, 5001 };
            // The loop counts how many thresholds score reaches. Example: 45 passes 4, 11 and 41
            // and stops at 91, giving level 3 and credit_3.gif; a score of 3 gives "".
            int level = 0;
            while (level < levels.Length && score >= levels[level]) level++;
            return level == 0 ? "" : "<img src=\"images/credit_" + level + ".gif\" alt=\"" + level + "级\">";
        }

        /// <summary>QQ 联系链接；号码为空时为空串</summary>
        public string dis_userQQ(string qq)
        {
            if (qq == null || qq == "") return "";
            // The number is URL-encoded inside the link and HTML-encoded in the visible text and
            // title.
            return "<a href=\"tencent://message/?uin=" + System.Web.HttpUtility.UrlEncode(qq) + "&Menu=yes\" title=\"QQ:" + System.Web.HttpUtility.HtmlEncode(qq) + "\">QQ:" + System.Web.HttpUtility.HtmlEncode(qq) + "</a>";
        }

        public string dis_userQQ(int qq)
        {
            // 0 becomes "0", which is not empty, so a link is still produced.
            return dis_userQQ(qq.ToString());
        }

        /// <summary>地区名称（YX_Area.YX_AreaName）</summary>
        public static string province(int id)
        {
            // Retint returns "" when no area has that ID.
            return ChangHope_DB.Retint("select YX_AreaName from YX_Area where YX_ID=" + id);
        }

        protected static System.Data.DataTable Table(string sql, params System.Data.SqlClient.SqlParameter[] ps)
        {
            YX_sql db = new YX_sql();
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(sql, db.con);
            cmd.Parameters.AddRange(ps);
            System.Data.DataTable dt = new System.Data.DataTable();
            // Fill opens db.con and closes it again itself, so this method needs no Open or Close.
            new System.Data.SqlClient.SqlDataAdapter(cmd).Fill(dt);
            return dt;
        }

        /// <summary>第一行第一列的文本，没有时为空串</summary>
        protected static string Text(string sql, params SqlParameter[] ps)
        {
            System.Data.DataTable dt = Table(sql, ps);
            // A DBNull cell also comes back as "", through ToString.
            return dt.Rows.Count == 0 ? "" : dt.Rows[0][0].ToString();
        }

        protected static string Cut(string s, int len)
        {
            // The text is cut before encoding, so len counts raw characters, not the longer
            // entities. Example: "ABCDEFG" with len 4 gives "ABCD".
            return System.Web.HttpUtility.HtmlEncode(s.Length > len ? s.Substring(0, len) : s);
        }

        /// <summary>商品表格：每格图片、名称（链接到 ShowProduct.aspx）和价格，每行 cols 个；没有商品时为 none</summary>
        private static string ProTable(System.Data.DataTable dt, int len, int cols, string none)
        {
            if (dt.Rows.Count == 0) return "<div class=\"prolist\">" + none + "</div>";
            System.Text.StringBuilder sb = new System.Text.StringBuilder("<table class=\"prolist\"><tr>");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                System.Data.DataRow dr = dt.Rows[i];
                // An empty small-image path falls back to images/nopic.gif.
                string pic = dr["YX_Spic"].ToString() == "" ? "images/nopic.gif" : dr["YX_Spic"].ToString();
                // A new row starts before items cols, 2*cols and so on; with cols 4 that is before
                // the 5th and 9th item. cols must be positive.
                if (i > 0 && i % cols == 0) sb.Append("</tr><tr>");
                sb.Append("<td><a href=\"{$Hope_SitUrl$}ShowProduct.aspx?YX_MID=" + dr["YX_ID"] + "\"><img src=\"" + pic + "\" width=\"100\" height=\"100\" border=\"0\"><br>"
                    + Cut(dr["YX_ProductName"].ToString(), len) + "</a><br>￥" + dr["YX_ProPrice"] + "</td>");
            }
            // The last row may hold fewer than cols cells.
            return sb.Append("</tr></table>").ToString();
        }

        /// <summary>网站地址（以 / 结尾），取自网站设置</summary>
        public string Hope_SitUrl
        {
            // Every read creates a new ChangHope_DB and queries YX_WebInfo again.
            get { return new ChangHope_DB().System_Http(); }
        }

        /// <summary>静态页的文件名：name 的 MD5，32 位小写十六进制</summary>
        public string EncrypFileName(string name)
        {
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(name));
            // BitConverter gives "AB-CD-..."; removing the dashes and lowering the case leaves 32
            // hex characters for the 16 hash bytes.
            return BitConverter.ToString(hash).Replace("-", "").ToLower();
        }

        /// <summary>把页面写入文件 path（UTF-8），已有时覆盖</summary>
        public void SetHtml(StringBuilder html, string path)
        {
            // Encoding.UTF8 writes a byte order mark at the start of the file, and the target
            // directory must already exist.
            File.WriteAllText(path, html.ToString(), Encoding.UTF8);
        }

        /// <summary>自定义标签：表 YX_Label 中频道模式为 channelMode（YX_Channel.yx_Channelmode：0 商城，1 文章频道）的各频道的标签，
        /// 把 {$标签名$} 换成标签内容</summary>
        public string GetUserTag(string temp, int channelMode)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(temp);
            System.Data.DataTable dt = Table("select YX_LabelName,YX_LabelContent from YX_Label"
                + " where YX_ChannelID in (select YX_ID from YX_Channel where yx_Channelmode=" + channelMode + ")");
            foreach (System.Data.DataRow dr in dt.Rows)
                sb.Replace("{$" + dr["YX_LabelName"] + "$}", dr["YX_LabelContent"].ToString());
            return sb.ToString();
        }
    }
}
