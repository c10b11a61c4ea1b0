using System;
using System.Web;

namespace RALTAFEN.ProductPages
{
    /// <summary>
    /// 会员登录 Cookie。Cookie 名为 GetCookieName()，子键 CH_userid 为会员编号，
    /// CH_username 为会员名经 HttpUtility.UrlEncode（UTF-8）编码后的值，读取时用 Decrypt 还原；
    /// 会员登录页写入 CH_username 时用同样的编码。
    /// </summary>
    public class ProductCMS
    {
        /// <summary>会员登录 Cookie 的名称</summary>
        public static string GetCookieName()
        {
            return "CH_User";
        }

        /// <summary>还原 Cookie 中 CH_username 的会员名（HttpUtility.UrlDecode）</summary>
        public static string Decrypt(string value)
        {
            return HttpUtility.UrlDecode(value);
        }
    }
}
