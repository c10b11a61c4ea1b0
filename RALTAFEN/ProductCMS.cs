using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace RALTAFEN.ProductPages
{
    /// <summary>
    /// 会员登录 Cookie。Cookie 名为 GetCookieName()，子键 CH_userid 为会员编号，
    /// CH_username 为会员名经 HttpUtility.UrlEncode（UTF-8）编码后的值，读取时用 Decrypt 还原；
    /// 会员登录页写入 CH_username 时用同样的编码。
    /// 子键 CH_sign 为登录页用 Sign 写入的签名；每个请求开始时 CheckCookie 核对，签名不符的 Cookie
    /// 从请求中去掉，各页当作未登录。
    /// </summary>
    public class ProductCMS
    {
        /// <summary>会员登录 Cookie 的名称</summary>
        public static string GetCookieName()
        {
            return "CH_User";
        }

        /// <summary>签名密钥：应用启动时随机生成，应用重启后会员须重新登录</summary>
        static readonly byte[] SignKey = new byte[32];

        static ProductCMS()
        {
            RandomNumberGenerator.Create().GetBytes(SignKey);
        }

        /// <summary>会员 Cookie 中 CH_userid、CH_username 的签名（HMACSHA256，十六进制）</summary>
        public static string Sign(HttpCookie cookie)
        {
            using (HMACSHA256 hmac = new HMACSHA256(SignKey))
            {
                return BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(cookie.Values["CH_userid"] + "|" + cookie.Values["CH_username"]))).Replace("-", "");
            }
        }

        /// <summary>请求中的会员 Cookie 签名不符时，把它从请求中去掉</summary>
        public static void CheckCookie(HttpRequest request)
        {
            HttpCookie cookie = request.Cookies[GetCookieName()];
            if (cookie != null && cookie.Values["CH_sign"] != Sign(cookie))
                request.Cookies.Remove(GetCookieName());
        }

        /// <summary>还原 Cookie 中 CH_username 的会员名（HttpUtility.UrlDecode）</summary>
        public static string Decrypt(string value)
        {
            return HttpUtility.UrlDecode(value);
        }
    }
}
