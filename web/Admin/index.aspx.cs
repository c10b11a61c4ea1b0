/*
 * Handles admin sign-in. Page_Load turns off caching, and when a Flag value is present that does
 * not sort before "Login", it passes username, password and code1 to Check_Login. Check_Login
 * checks the verification code, then looks up an active account (YX_Stat = 0) by name and MD5
 * password hash. A failed lookup is logged and transfers back here; a match fills the session and
 * calls Exec_Ok, which logs the success, updates the login counters and redirects to
 * YX_AdminWeb.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ChangeHope;
using System.Data.SqlClient;

public partial class Admin_index : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // An expiry one second in the past plus no-cache keeps browsers and proxies from reusing a
        // stored copy of this page.
        Response.Buffer = true;
        Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";
        if (Request["Flag"] != null)
        {
            // CompareTo gives -1 only when Flag sorts before "Login" under the current culture, so
            // "Login" (0) or a later string such as "Zzz" (1) starts a login, while "Abc" does
            // not.
            if (Request["Flag"].CompareTo("Login") != -1)
            {
                this.Check_Login(Request["username"], Request["password"], Request["code1"]);
            }

        }
    }
    protected void Check_Login(string username, string password, string code)
    {
        ChangeHope.ChangeHope_fc.check_str(username);
        ChangeHope.ChangeHope_fc.check_str(password);
        int x = 0;
        // x becomes 1 only when the session holds a code and the posted code matches it exactly,
        // case included; a missing session code or a null posted code fails.
        if (Session["CheckCode"] != null)
        {
            if (code != Session["CheckCode"].ToString())
            {
                ChangeHope.ChangeHope_fc.Show_Msg("验证码不正确！");
            }
            else
            {
                x = 1;
            }
        }
        else
        {
            ChangeHope.ChangeHope_fc.Show_Msg("验证码不正确！");
        }
        if (x == 1)
        {
            ChangeHope.YX_sql CMS_FUNC = new ChangeHope.YX_sql();
            string mySQL = null;
            CMS_FUNC.Open();
            string s1 = ChangeHope.ChangeHope_fc.newstr(username);
            // HashPasswordForStoringInConfigFile returns MD5 as uppercase hexadecimal, so stored
            // YX_Pwd values must use that same form.
            string s2 = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(ChangeHope.ChangeHope_fc.newstr(password), "md5");
            mySQL = "select * from YX_Manage where YX_AdminUser=@YX_AdminUser and YX_Pwd=@YX_Pwd and YX_Stat=0";
            SqlCommand myCmd = new SqlCommand(mySQL, CMS_FUNC.con);
            myCmd.Parameters.Add(new SqlParameter("@YX_AdminUser", SqlDbType.VarChar, 15));
            myCmd.Parameters["@YX_AdminUser"].Value = s1;
            myCmd.Parameters.Add(new SqlParameter("@YX_Pwd", SqlDbType.VarChar, 50));
            myCmd.Parameters["@YX_Pwd"].Value = s2;
            SqlDataAdapter myAdp = new SqlDataAdapter(myCmd);
            DataSet myDs = new DataSet();
            myAdp.Fill(myDs, "tb1");
            DataTable myTb = myDs.Tables["tb1"];
            int ok = 0;
            try
            {
                // On failure, the attempt is logged with a masked password and the code is cleared
                // so the next try needs a fresh one; Server.Transfer then reruns index.aspx.
                if (myTb.Rows.Count <= 0)//登陆失败
                {
                    mySQL = "insert into YX_LoginInfo " +
                            "(YX_AdminUser,YX_Pwd,YX_LoginTime,YX_LoginIP,YX_LoginSuccess)" +
                            " values " +
                            "(@YX_AdminUser,'******',@YX_LoginTime,@YX_LoginIP,0)";
                    SqlCommand logCmd = new SqlCommand(mySQL, CMS_FUNC.con);
                    logCmd.Parameters.AddWithValue("@YX_AdminUser", s1 ?? string.Empty);
                    logCmd.Parameters.AddWithValue("@YX_LoginTime", System.DateTime.Now.ToString());
                    logCmd.Parameters.AddWithValue("@YX_LoginIP", Request.UserHostAddress ?? string.Empty);
                    logCmd.ExecuteNonQuery();
                    Session["CheckCode"] = null;
                    Server.Transfer("index.aspx", false);
                    Response.End();
                }
                else
                {
                    DataRow myTr;
                    myTr = myTb.Rows[0];
                    ok = 1;
                    // The session lasts 30 minutes; YX_Admin takes the name as stored in the
                    // database, and YX_Diction takes the array from ret_Power.
                    Session.Timeout = 30;
                    Session["YX_Admin"] = myTr["YX_AdminUser"].ToString();
                    string[] A_Diction = ChangeHope.ChangeHope_fc.ret_Power(myTr["YX_Diction"].ToString());
                    Session["YX_Diction"] = A_Diction;
                }
                if (ok == 1)//登陆成功
                {
                    // Exec_Ok receives the raw posted username, not the value passed through
                    // newstr.
                    this.Exec_Ok(username);
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                // The empty catch above swallows any failure in logging, transfer or Exec_Ok, and
                // this finally still closes the connection.
                CMS_FUNC.Close();
            }
        }
    }
    /// <summary>
    /// Uses its own connection to insert a success row, add 1 to YX_Num and stamp YX_LoginTime with
    /// the server's culture-formatted time. It then clears the code and redirects.
    /// </summary>
    private void Exec_Ok(string name)//成功操作
    {
        ChangeHope.YX_sql CMS_FUNC = new ChangeHope.YX_sql();
        CMS_FUNC.Open();
        string mySQL = "insert into YX_LoginInfo " +
                           "(YX_AdminUser,YX_Pwd,YX_LoginTime,YX_LoginIP,YX_LoginSuccess)" +
                           " values " +
                           "(@YX_AdminUser,'******',@YX_LoginTime,@YX_LoginIP,1)";
        SqlCommand logCmd = new SqlCommand(mySQL, CMS_FUNC.con);
        logCmd.Parameters.AddWithValue("@YX_AdminUser", name ?? string.Empty);
        logCmd.Parameters.AddWithValue("@YX_LoginTime", System.DateTime.Now.ToString());
        logCmd.Parameters.AddWithValue("@YX_LoginIP", Request.UserHostAddress ?? string.Empty);
        logCmd.ExecuteNonQuery();
        mySQL = "update YX_Manage set YX_Num=YX_Num+1,YX_LoginTime=@YX_LoginTime where YX_AdminUser=@YX_AdminUser";
        SqlCommand updateCmd = new SqlCommand(mySQL, CMS_FUNC.con);
        updateCmd.Parameters.AddWithValue("@YX_LoginTime", System.DateTime.Now.ToString());
        updateCmd.Parameters.AddWithValue("@YX_AdminUser", name ?? string.Empty);
        updateCmd.ExecuteNonQuery();
        Session["CheckCode"] = null;
        CMS_FUNC.Close();
        Response.Redirect("YX_AdminWeb.aspx");
        Response.End();
    }
}
