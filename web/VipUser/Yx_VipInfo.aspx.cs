/*
 * Shows and saves the logged-in member's profile. Without Action=Update, UserShowBind loads the
 * YX_UserInfo row for the CH_userid in the login cookie into public string fields, and Page_Load
 * writes them into the "Yx_VipInfo" template after the usual tag passes. With Action=Update,
 * Update writes the posted fields back to that row and shows a success message instead of the
 * template. Both paths read the login cookie directly, so it must be present.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.Caching;
using System.Text;
using System.Runtime;
using ChangeHope;
using System.Security.Cryptography;
using RALTAFEN.ProductPages;

public partial class VipUser_Yx_VipInfo : System.Web.UI.Page
{
    /// <summary>
    /// Connection wrapper used by UserShowBind and Update, each of which opens it first.
    /// </summary>
    ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();
    /// <summary>
    /// Holders filled by UserShowBind and copied into the template by Page_Load. t12 keeps the
    /// numeric sex and t15 the radio-button markup built from it.
    /// </summary>
    public string t1 = ""; public string t2 = ""; public string t3 = ""; public string t4 = ""; public string t5 = ""; public string t6 = ""; public string t7 = ""; public string t8 = ""; public string t9 = ""; public string t10 = "";
    public string t11 = ""; public string t13 = ""; public string t14 = ""; public string t15 = "";
    /// <summary>
    /// prov and city hold the two parts of YX_Area, and qh holds the part of YX_UserTel before the
    /// dash.
    /// </summary>
    public string prov = "", city = "", qh = ""; public int t12;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            // Only non-postback requests are handled, and an Update request never renders the
            // template.
            if (Request["Action"] == "Update")
            {
                Update();
            }
            else
            {
                UserShowBind();
                string tstr = "";
                StringBuilder sbr = new StringBuilder();
                ChangeHope_CMS shophome = new ChangeHope_CMS();
                tstr = shophome.GetMob("Yx_VipInfo", shophome.TemplateID());
                tstr = shophome.GetUserTag(tstr);  //替换自定义标签
                tstr = shophome.ReplaceHtmlTag(tstr);  //替换HTML标签
                tstr = shophome.GetStaticTag(tstr);  //替换静态标签
                tstr = shophome.GetStaticTag(tstr);  //替换静态标签

                sbr.Append(tstr);

                // The phone placeholders get the split parts: {$Hope_Userdq$} gets the area code
                // qh and {$Hope_UserTel$} gets the number t2, matching the dq and viptel fields
                // Update joins again.
                sbr.Replace("{$prov$}", prov);
                sbr.Replace("{$city$}", city);
                sbr.Replace("{$Hope_Userdq$}", qh);
                sbr.Replace("{$Hope_UserWebSit$}", t6);
                sbr.Replace("{$Hope_UserEmail$}", t5);
                sbr.Replace("{$Hope_UserTName$}", t14);
                sbr.Replace("{$Hope_UserBirthday$}", t4);
                sbr.Replace("{$Hope_UserAddr$}", t2);
                sbr.Replace("{$Hope_UserPost$}", t9);
                sbr.Replace("{$Hope_UserMovePhoto$}", t7);
                sbr.Replace("{$Hope_UserTel$}", t2);
                sbr.Replace("{$Hope_UserQQ$}", t10);
                sbr.Replace("{$Hope_UserMSN$}", t8);
                sbr.Replace("{$Hope_UserSex$}", t15);
                sbr.Replace("{$Hope_UserAnswer$}", t3);
                sbr.Replace("{$Hope_UserQuestion$}", t11);
                sbr.Replace("{$Hope_Skin$}", shophome.SitSkinName());
                tstr = shophome.ReplaceHtmlTag(tstr);  //替换HTML标签
                Response.Write(sbr.ToString());
            }
        }

    }
    //用户信息查询
    protected void UserShowBind()
    {
        // Loads the profile row for the user id in the login cookie. The reader uses
        // CloseConnection, so closing it also closes Exsql. A missing row redirects to the default
        // page, and Response.Redirect ends the request.
        try { Exsql.Open(); }
        catch (Exception e)
        { Response.Write("数据库连接失败！<br>" + e.Message); }
        string sql;
        sql = "SELECT * FROM YX_UserInfo WHERE YX_UserID=@userid";
        SqlCommand thisCommand = new SqlCommand(sql, Exsql.con);
        thisCommand.Parameters.AddWithValue("@userid", Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"] ?? "");
        SqlDataReader thisReader = null;

        try
        {
            thisReader = thisCommand.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch (Exception msg)
        {
            Response.Write("读取用户信息时出错！<br>" + msg.Message);
        }
        if (thisReader.Read())
        {
            t3 = thisReader["YX_UserAnswer"].ToString();
            t4 = thisReader["YX_UserBrithday"].ToString();
            t5 = thisReader["YX_UserEmail"].ToString();
            t6 = thisReader["YX_UserHttp"].ToString();
            t7 = thisReader["YX_Mobel"].ToString();
            t8 = thisReader["YX_UserMSN"].ToString();
            t9 = thisReader["YX_UserCode"].ToString();
            t10 = thisReader["YX_UserQQ"].ToString();
            t11 = thisReader["YX_UserPwdQuestion"].ToString();
            // YX_UserSex must hold a number. A value of 1 checks the second radio button below;
            // any other value checks the first.
            t12 = Convert.ToInt32(thisReader["YX_UserSex"].ToString());

            t13 = thisReader["YX_UserTel"].ToString();
            t14 = thisReader["YX_UserTname"].ToString();

            // A stored tel of "010-12345678" gives qh "010" and t2 "12345678", while t13 keeps the
            // whole value.
            qh = ChangeHope.ChangeHope_fc.ret_Arry(thisReader["YX_UserTel"].ToString(), '-')[0];
            t2 = ChangeHope.ChangeHope_fc.ret_Arry(thisReader["YX_UserTel"].ToString(), '-')[1];

            // Update writes YX_Area as prov + "," + city, and its first two parts become prov and
            // city.
            prov = ChangeHope.ChangeHope_fc.ret_Arry(thisReader["YX_Area"].ToString())[0];
            city = ChangeHope.ChangeHope_fc.ret_Arry(thisReader["YX_Area"].ToString())[1];

            // Both branches emit the same two radio buttons with values 0 and 1; they differ only
            // in which one carries checked='checked'.
            if (t12 == 1)
            {
                t15 = "<table id='vipsex' border='0' style='width:150px;'><tr><td><input id='vipsex' type='radio' name='vipsex' value='0' />	<label for='vipsex_0'>女</label></td><td><input id='vipsex' type='radio' name='vipsex' value='1' checked='checked' /><label for='vipsex_1'>男</label></td></tr></table>";
            }

            else
            {
                t15 = "<table id='vipsex' border='0' style='width:150px;'><tr><td><input id='vipsex' type='radio' name='vipsex' value='0'  checked='checked' />	<label for='vipsex_0'>女</label></td><td><input id='vipsex' type='radio' name='vipsex' value='1' /><label for='vipsex_1'>男</label></td></tr></table>";
            }

        }
        else
        {
            Response.Redirect("~/Default.aspx");
        }
        thisReader.Close();

    }
    //******************更新用户*************************************
    protected void Update()
    {
        // Area is rebuilt as "prov,city", and tel as dq + "-" + viptel. For example, dq "010" and
        // viptel "12345678" give "010-12345678", the shape UserShowBind splits. Fields passed
        // through ClearInputString must be present, since their Length is read first; the rest use
        // newstr, with null mapped to an empty string.
        string userid = Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"].ToString();
        string area = Request["prov"] + "," + Request["city"];
        string usertel = Request["dq"] + "-" + Request["viptel"];

        try { Exsql.Open(); }
        catch (Exception ex)
        { Response.Write("数据库连接失败！" + ex.Message); }
        string sql = "UPDATE YX_UserInfo SET YX_UserAnswer=@answer,YX_UserBrithday=@birthday,YX_UserEmail=@email,YX_UserHttp=@http,YX_Mobel=@mobile,YX_Area=@area,YX_UserMSN=@msn,YX_UserCode=@code,YX_UserQQ=@qq,YX_UserPwdQuestion=@question,YX_UserSex=@sex,YX_UserTel=@tel,YX_UserTname=@tname  where YX_UserID=@userid";
        SqlCommand thisCommand = new SqlCommand(sql, Exsql.con);
        thisCommand.Parameters.AddWithValue("@answer", ChangeHope.ChangeHope_fc.newstr(Request["vipanswer"]) ?? "");
        thisCommand.Parameters.AddWithValue("@birthday", ClearInputString(Request["vipborn"], Request["vipborn"].Length));
        thisCommand.Parameters.AddWithValue("@email", ClearInputString(Request["vipemail"], Request["vipemail"].Length));
        thisCommand.Parameters.AddWithValue("@http", ChangeHope.ChangeHope_fc.newstr(Request["viphome"]) ?? "");
        thisCommand.Parameters.AddWithValue("@mobile", ChangeHope.ChangeHope_fc.newstr(Request["vipmobile"]) ?? "");
        thisCommand.Parameters.AddWithValue("@area", area);
        thisCommand.Parameters.AddWithValue("@msn", ClearInputString(Request["vipmsn"], Request["vipmsn"].Length));
        thisCommand.Parameters.AddWithValue("@code", ClearInputString(Request["vippost"], Request["vippost"].Length));
        thisCommand.Parameters.AddWithValue("@qq", ClearInputString(Request["vipqq"], Request["vipqq"].Length));
        thisCommand.Parameters.AddWithValue("@question", ClearInputString(Request["vipquestion"], Request["vipquestion"].Length));
        thisCommand.Parameters.AddWithValue("@sex", ClearInputString(Request["vipsex"], Request["vipsex"].Length));
        thisCommand.Parameters.AddWithValue("@tel", usertel);
        thisCommand.Parameters.AddWithValue("@tname", ClearInputString(Request["viprealname"], Request["viprealname"].Length));
        // The WHERE uses the cookie's user id, so only that member's row is changed.
        thisCommand.Parameters.AddWithValue("@userid", userid);
        // On failure the message is written and the method returns without the success message;
        // Page_Load writes nothing else on this path.
        try
        {
            thisCommand.ExecuteNonQuery();
        }
        catch (Exception msg)
        {
            Response.Write("修改用户信息时出错！<br>" + msg.Message);
            Exsql.Close();
            return;
        }
        Exsql.Close();
        // Only reached after a successful update; Yx_VipInfo.aspx is passed as the target.
        ChangeHope.ChangeHope_fc.Show_Msg("操作成功", "Yx_VipInfo.aspx");

    }
    /// <summary>
    /// Same cleaning as on the registration page. Null or empty input gives an empty string;
    /// otherwise the text is trimmed and every double quote, single quote, angle bracket and space
    /// is dropped. For example, a postcode typed as "12 34" is stored as "1234".
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder retval = new StringBuilder();
        if ((inputstring != null) && (inputstring != string.Empty))
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength)
            {
                inputstring = inputstring.Substring(0, maxlength);
            }
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case '"':
                        retval.Append("");
                        break;
                    case '\'':
                        break;
                    case '<':
                        retval.Append("");
                        break;
                    case '>':
                        retval.Append("");
                        break;
                    case ' ':
                        retval.Append("");
                        break;
                    default:
                        retval.Append(inputstring[i]);
                        break;
                }
            }
            retval.Replace("'", "");
        }
        return retval.ToString();
    }
}
