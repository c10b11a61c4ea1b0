// Stand-in for Discuz.Common.Utils (the forum's helper library, outside code): only WriteCookie, which the
// shop calls to clear the forum's cookie when a member logs out with YX_BBSTYPE=2.
using System;
using System.Web;

namespace Discuz.Common
{
    public class Utils
    {
        /// <summary>写 Cookie strName，expires 为有效分钟数（负数为删除）</summary>
        public static void WriteCookie(string strName, string strValue, int expires)
        {
            HttpCookie cookie = new HttpCookie(strName, strValue);
            cookie.Expires = DateTime.Now.AddMinutes(expires);
            HttpContext.Current.Response.AppendCookie(cookie);
        }
    }
}
