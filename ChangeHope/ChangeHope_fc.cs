/*
 * Static helpers for the web pages: script writers that show an alert and then go back or
 * redirect, escaping and truncation of strings, integer checks, splitting on a delimiter, and a
 * session test for an administrator login. The validation helpers call Show_Msg on failure. That
 * writes the alert script and ends the response, so no code after a failed check runs. All of
 * these helpers use the current HttpContext, so they need a live request, and the session helpers
 * also need session state.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;

namespace ChangeHope
{
    /// <summary>常用函数</summary>
    public class ChangeHope_fc
    {
        private static string Js(string s)
        {
            // Backslashes are doubled first so the backslashes added later for quotes and line
            // feeds are not doubled again. Carriage returns are dropped and line feeds become \n,
            // so the text fits in a single-quoted JavaScript string. A null value becomes an empty
            // string.
            return (s ?? "").Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "").Replace("\n", "\\n");
        }

        /// <summary>提示后返回上一页，并结束输出</summary>
        public static void Show_Msg(string msg)
        {
            HttpResponse r = HttpContext.Current.Response;
            r.Write("<script>alert('" + Js(msg) + "');history.back();</script>");
            r.End();
        }

        /// <summary>提示后转到 url，并结束输出</summary>
        public static void Show_Msg(string msg, string url)
        {
            HttpResponse r = HttpContext.Current.Response;
            r.Write("<script>alert('" + Js(msg) + "');location.href='" + Js(url) + "';</script>");
            r.End();
        }

        /// <summary>只提示，页面继续输出</summary>
        public static void Show_Msg2(string msg)
        {
            HttpContext.Current.Response.Write("<script>alert('" + Js(msg) + "');</script>");
        }

        /// <summary>把单引号换成两个，用于拼接 SQL</summary>
        public static string newstr(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        /// <summary>含 SQL 注入字符时提示并结束</summary>
        public static void check_str(string s)
        {
            // Matches a single quote, a semicolon or a double dash anywhere in the value. A null
            // value passes without a message.
            if (s != null && Regex.IsMatch(s, "'|;|--"))
                Show_Msg("含有非法字符！");
        }

        /// <summary>是否为整数</summary>
        public static bool RteNum(string s)
        {
            // Only one or more ASCII digits pass. For example, "12" is true, while "", "-3", " 7"
            // and "1.5" are all false.
            return s != null && Regex.IsMatch(s, "^[0-9]+$");
        }

        /// <summary>不是整数时提示并结束</summary>
        public static void Check_num(string s)
        {
            if (!RteNum(s))
                Show_Msg("参数错误！");
        }

        /// <summary>整数值，不是整数时为 0</summary>
        public static int Checknumber(string s)
        {
            // A digit string beyond the Int32 range, such as "3000000000", passes RteNum, so
            // Convert.ToInt32 throws an OverflowException.
            return RteNum(s) ? Convert.ToInt32(s) : 0;
        }

        public static string[] ret_Arry(string s)
        {
            return ret_Arry(s, ',');
        }

        public static string[] ret_Arry(string s, char c)
        {
            // Null becomes a single empty element. Split keeps empty entries, so "1,,2" gives
            // three elements, the middle one empty.
            return (s ?? "").Split(c);
        }

        /// <summary>权限串（以 | 分隔）转数组</summary>
        public static string[] ret_Power(string s)
        {
            return ret_Arry(s, '|');
        }

        /// <summary>管理员未登录时为 true</summary>
        public static bool Exec_check()
        {
            return HttpContext.Current.Session["YX_Admin"] == null;
        }

        /// <summary>退出：清除会话</summary>
        public void DropSession()
        {
            HttpContext.Current.Session.Clear();
            // Clear removes the stored values at once, and Abandon ends the session once the
            // request completes.
            HttpContext.Current.Session.Abandon();
        }

        /// <summary>截取前 len 个字符，不足时原样返回</summary>
        public static string newstr(string s, int len)
        {
            if (s == null) return "";
            // A negative len makes Substring throw ArgumentOutOfRangeException for any non-null
            // string, because every length is greater than len.
            return s.Length > len ? s.Substring(0, len) : s;
        }
    }
}
