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

        /// <summary>网站地址（以 / 结尾），取自网站设置</summary>
        public string Hope_SitUrl
        {
            get { return ChangHope_DB.Retint("select YX_WebUrl from YX_WebInfo"); }
        }

        /// <summary>静态页的文件名：name 的 MD5，32 位小写十六进制</summary>
        public string EncrypFileName(string name)
        {
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(name));
            return BitConverter.ToString(hash).Replace("-", "").ToLower();
        }

        /// <summary>把页面写入文件 path（UTF-8），已有时覆盖</summary>
        public void SetHtml(StringBuilder html, string path)
        {
            File.WriteAllText(path, html.ToString(), Encoding.UTF8);
        }

        /// <summary>页面模板：模板 tempId 中商城频道（yx_Channelmode=0）名为 name 的页面，没有时为空串</summary>
        public string GetMob(string name, int tempId)
        {
            YX_sql db = new YX_sql();
            SqlCommand cmd = new SqlCommand("select YX_ModelContent from YX_SitModel where YX_ModelName=@name and YX_TempID=@temp and YX_ChannelID in (select YX_ID from YX_Channel where yx_Channelmode=0 and YX_TempID=@temp)", db.con);
            cmd.Parameters.AddWithValue("@name", name);
            cmd.Parameters.AddWithValue("@temp", tempId);
            db.Open();
            object o = cmd.ExecuteScalar();
            db.Close();
            return o == null ? "" : o.ToString();
        }

        /// <summary>自定义标签：把 {$标签名$} 换成 YX_UserTag 中该标签的内容</summary>
        public string GetUserTag(string html)
        {
            return ReplaceRows(html, "select YX_TagName, YX_TagContent from YX_UserTag");
        }

        /// <summary>HTML 模块：把 {$模块名$} 换成 YX_Module 中该模块的 HTML</summary>
        public string ReplaceHtmlTag(string html)
        {
            return ReplaceRows(html, "select YX_ModuleName, YX_ModuleContent from YX_Module");
        }

        /// <summary>系统标签：{$Hope_Title$} 网站名称，{$Hope_SitUrl$} 网站地址</summary>
        public string GetStaticTag(string html)
        {
            return html.Replace("{$Hope_Title$}", Hope_Title).Replace("{$Hope_SitUrl$}", Hope_SitUrl);
        }

        /// <summary>当前模板的皮肤目录（相对网站根，以 / 结尾），替换 {$Hope_Skin$}</summary>
        public string SitSkinName()
        {
            return ChangHope_DB.Retint("select YX_SkinDir from YX_Template where YX_ID=(select YX_TempID from YX_WebInfo)");
        }

        /// <summary>把 {$第一列$} 换成第二列</summary>
        private static string ReplaceRows(string html, string sql)
        {
            YX_sql db = new YX_sql();
            SqlDataReader dr = db.Re_dr(sql);
            while (dr.Read())
                html = html.Replace("{$" + dr[0] + "$}", dr[1].ToString());
            dr.Close();
            db.Close();
            return html;
        }
    }
}
