/*
 * Page_Load acts only when Action is "Login". Login cleans both inputs with ClearInputString,
 * hashes the password, and looks up the user ID with a parameterized query. On a match it
 * increments the login count and stores the login time and client IP. It then issues the signed
 * member cookie, sets the session user name and redirects to the member home page.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.Security;
using ChangeHope;
using RALTAFEN.ProductPages;

// 会员登录页（yx_viplogin.aspx）：各页把未登录的会员转到这里。用户名和密码按 VipReg 注册时的存法核对
// （清除非法字符后密码取 MD5），写入 ProductCMS 读取的会员 Cookie（CH_username、CH_userid 及其签名 CH_sign），
// 并把会员名放入 Session["username"]（会员订单页与下单时读取）。
public partial class yx_viplogin : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["Action"] == "Login")
        {
            Login();
        }
    }

    protected void Login()
    {
        // The maximum length passed is the input's own length, so truncation never applies. Only
        // trimming and character removal take effect.
        string username = ClearInputString(Request["Yx_vipName"], (Request["Yx_vipName"] ?? "").Length);
        // The password goes through ClearInputString and newstr before hashing.
        // HashPasswordForStoringInConfigFile returns uppercase hex MD5, so stored passwords must
        // be in that same form.
        string pwd = FormsAuthentication.HashPasswordForStoringInConfigFile(ChangeHope_fc.newstr(ClearInputString(Request["Yx_vipPwd"], (Request["Yx_vipPwd"] ?? "").Length)), "md5");
        Exsql.Open();
        SqlCommand cmd = new SqlCommand("select YX_UserID from YX_UserInfo where YX_User=@user and YX_UserPassWd=@pwd", Exsql.con);
        cmd.Parameters.AddWithValue("@user", username);
        cmd.Parameters.AddWithValue("@pwd", pwd);
        object userid = cmd.ExecuteScalar();
        if (userid == null)
        {
            Exsql.Close();
            ChangeHope_fc.Show_Msg("用户名或密码错误！");
        }
        // The login time comes from the database's getdate(), and the IP from REMOTE_ADDR ("" when
        // absent).
        SqlCommand upd = new SqlCommand("update YX_UserInfo set YX_LoginNum=YX_LoginNum+1,YX_LoginTime=getdate(),YX_LoginIP=@ip where YX_UserID=@id", Exsql.con);
        upd.Parameters.AddWithValue("@ip", Request.ServerVariables["REMOTE_ADDR"] ?? "");
        upd.Parameters.AddWithValue("@id", userid);
        upd.ExecuteNonQuery();
        Exsql.Close();

        HttpCookie cookie = new HttpCookie(ProductCMS.GetCookieName());
        // The user name is URL-encoded inside the cookie value.
        cookie.Values["CH_username"] = HttpUtility.UrlEncode(username);
        cookie.Values["CH_userid"] = userid.ToString();
        // Sign is called only after CH_username and CH_userid are set, so it receives the cookie
        // with both values already in place.
        cookie.Values["CH_sign"] = ProductCMS.Sign(cookie);
        Response.AppendCookie(cookie);
        Session["username"] = username;
        Response.Redirect("VipUser/Managevip_index.aspx");
    }

    /// <summary>
    /// Trims the input, cuts it to maxlength characters, then drops double quotes, single quotes,
    /// angle brackets and spaces. Null or empty input returns "". For example, " a b'c " becomes
    /// "abc".
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder retval = new StringBuilder();
        if ((inputstring != null) && (inputstring != string.Empty))
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength)
                inputstring = inputstring.Substring(0, maxlength);
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case '"':
                    case '\'':
                    case '<':
                    case '>':
                    case ' ':
                        break;
                    default:
                        retval.Append(inputstring[i]);
                        break;
                }
            }
        }
        return retval.ToString();
    }
}
