/*
 * Handles member sign-up. A request without Action=Add only shows the "VipReg" template. With
 * Action=Add, Reg checks the posted e-mail and user name against YX_UserInfo, inserts the user
 * with a matching shop row, may copy the account into forum tables chosen by the YX_BBSTYPE app
 * setting, may send a welcome mail, and then redirects. Logged-in visitors are turned away, and a
 * closed registration in YX_UserParameter row 1 transfers to the default page.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ChangeHope;
using System.Data.SqlClient;
using System.Text;
using CalveLia;
using RALTAFEN.ProductPages;

public partial class VipUser_VipReg : System.Web.UI.Page
{
    string ipaddr = "";
    /// <summary>
    /// Connection wrapper shared by the duplicate checks, VipReg, SendEmail and both forum inserts,
    /// each of which opens it before use; Page_Load closes it once the Action branch is done.
    /// </summary>
    ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        // A request that already carries the login cookie gets a message and Response.End, so
        // neither registration nor the form runs.
        if (Request.Cookies[ProductCMS.GetCookieName()] != null)
        {
            ChangeHope.ChangeHope_fc.Show_Msg("你已经登录了"); Response.End();
        }
        string sql = "Select * from YX_UserParameter where YX_ID=1";
        ChangeHope.YX_sql paramsql = new ChangeHope.YX_sql();
        paramsql.Open();
        SqlDataReader thisReader = paramsql.Re_dr(sql);

        // Only the first row is read. A YX_UserReg value of 0 means sign-up is closed, and
        // Server.Transfer ends this page so nothing below runs.
        if (thisReader.Read() && Convert.ToInt16(thisReader["YX_UserReg"]) == 0)
        {
            Server.Transfer("~/Default.aspx");
        }

        // A successful Reg ends with Response.Redirect, which stops the request before the
        // template below is written.
        if (Request["Action"] == "Add")
        {
            Reg();
        }


        thisReader.Close();
        thisReader.Dispose();
        Exsql.Close();

        string tstr = "";
        StringBuilder sbr = new StringBuilder();
        ChangeHope_CMS shophome = new ChangeHope_CMS();
        tstr = shophome.GetMob("VipReg", shophome.TemplateID());
        tstr = shophome.GetUserTag(tstr);  //替换自定义标签
        tstr = shophome.ReplaceHtmlTag(tstr);  //替换HTML标签
        tstr = shophome.GetStaticTag(tstr);  //替换静态标签
        tstr = shophome.GetStaticTag(tstr);  //替换静态标签
        sbr.Append(tstr);
        sbr.Replace("{$Hope_Skin$}", shophome.SitSkinName());
        tstr = shophome.ReplaceHtmlTag(tstr);  //替换HTML标签

        Response.Write(sbr.ToString());
    }
    protected void regnobtn_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Default.aspx");
    }
    #region     是否重名
    /// <summary>
    /// Returns true when any YX_UserInfo row has exactly this YX_User value. The name goes in as a
    /// parameter, with null sent as an empty string, and the connection opened here is not closed
    /// by this method.
    /// </summary>
    protected bool IsAgain(string userName)
    {
        bool a = false;
        try { Exsql.Open(); }
        catch (Exception e)
        { Response.Write("数据库连接失败！<br>" + e.Message); }
        SqlDataAdapter sda2 = new SqlDataAdapter("select * from YX_UserInfo where YX_User=@username", Exsql.con);
        sda2.SelectCommand.Parameters.AddWithValue("@username", userName ?? "");

        DataSet ds2 = new DataSet();
        sda2.Fill(ds2, "tab3");
        DataTable dt2 = ds2.Tables["tab3"];
        if (dt2.Rows.Count > 0)
        {
            a = true;
        }
        else
        {
            a = false;
        }

        return a;
    }
    #endregion

    #region     是否email重名
    /// <summary>
    /// Same lookup as IsAgain but on yx_useremail, so Reg can reject an address already stored on
    /// any account.
    /// </summary>
    protected bool IsAgainEmail(string userEmail)
    {
        bool a = false;

        try
        {
            Exsql.Open();
        }
        catch (Exception e)
        {
            Response.Write("数据库连接失败！<br>" + e.Message);
        }
        SqlDataAdapter sda2 = new SqlDataAdapter("select * from YX_UserInfo where yx_useremail=@useremail", Exsql.con);
        sda2.SelectCommand.Parameters.AddWithValue("@useremail", userEmail ?? "");

        DataSet ds2 = new DataSet();
        sda2.Fill(ds2, "tab3");
        DataTable dt2 = ds2.Tables["tab3"];
        if (dt2.Rows.Count > 0)
        {
            a = true;
        }
        else
        {
            a = false;
        }
        return a;
    }
    #endregion

    #region     用户注册
    /// <summary>
    /// Each of vipname, vippassword, vipemail and vipqq must be present in the request, because its
    /// Length is read before ClearInputString is called.
    /// </summary>
    protected void VipReg()
    {
        string username = ClearInputString(Request["vipname"], Request["vipname"].Length);
        // Stored as "province,city"; for example, prov "A" and city "B" give "A,B".
        string area = Request["prov"] + "," + Request["city"];
        ipaddr = Request.ServerVariables["REMOTE_ADDR"];
        try { Exsql.Open(); }
        catch (Exception e)
        { Response.Write("数据库连接失败！<br>" + e.Message); }
        int vipver = 0;
        // Every new member starts with the YX_UserVer value from parameter row 1, stored in
        // YX_SHE.
        vipver = Convert.ToInt32(ChangHope_DB.Retint("Select YX_UserVer from YX_UserParameter where YX_ID=1"));
        // The cleaned password goes through newstr and is then hashed as MD5, which this helper
        // returns as upper-case hex. Because cleaning drops spaces and quotes, a password typed as
        // "a b'c" reaches newstr as "abc".
        string pwd = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(ChangeHope_fc.newstr(ClearInputString(Request["vippassword"], Request["vippassword"].Length)), "md5");
        string sql = "insert into YX_UserInfo([YX_User],YX_UserPassWd,YX_UserEmail,YX_Area,YX_UserQQ,YX_SHE)values(@user,@password,@email,@area,@qq,@ver)";
        // Both inserts run as one batch on one command, so scope_identity() yields the YX_UserInfo
        // identity just created and the shop row is keyed to the new user, with the user name as
        // shop name.
        sql += ";insert into YX_Shop(YX_ShopUserID,YX_ShopName)values(scope_identity(),@user)";
        SqlCommand myCommand = new SqlCommand(sql, Exsql.con);
        myCommand.Parameters.AddWithValue("@user", username);
        myCommand.Parameters.AddWithValue("@password", pwd ?? "");
        myCommand.Parameters.AddWithValue("@email", ClearInputString(Request["vipemail"], Request["vipemail"].Length));
        myCommand.Parameters.AddWithValue("@area", area);
        myCommand.Parameters.AddWithValue("@qq", ClearInputString(Request["vipqq"], Request["vipqq"].Length));
        myCommand.Parameters.AddWithValue("@ver", vipver);
        // On failure the error text is written, the connection is closed and the response ends, so
        // Reg never reaches the forum sync or the redirect.
        try
        {
            myCommand.ExecuteNonQuery();
        }
        catch (Exception e)
        {
            Response.Write("用户注册时出错！<br>" + e.Message);
            Exsql.Close();
            Response.End();
        }
        Exsql.Close();
    }
    #endregion
    #region     发送欢迎邮件
    /// <summary>
    /// Sends the welcome mail using the settings in the first YX_WebInfo row, and only when its
    /// YX_Send is 1. The reader uses CloseConnection, so closing it at the end also closes Exsql.
    /// </summary>
    private void SendEmail()
    {
        try { Exsql.Open(); }
        catch (Exception e)
        {
            Response.Write("数据库连接失败！<br> " + e.Message);
        }

        string sql = "Select YX_Email,YX_Email_Server,YX_Email_User,YX_Email_Pwd,YX_Send,YX_WebName,YX_WebUrl,YX_regmail from YX_WebInfo";

        SqlCommand thisCommand = new SqlCommand(sql, Exsql.con);
        SqlDataReader thisReader = null;
        try
        { thisReader = thisCommand.ExecuteReader(CommandBehavior.CloseConnection); }
        catch (Exception msg)
        { Response.Write("发送email时数据库查询出错！<br>" + msg.Message); }
        if (thisReader.Read() && Convert.ToInt32(thisReader["YX_Send"].ToString()) == 1)
        {
            ChangHope_DB shopdb = new ChangHope_DB();
            string adminMail = thisReader["YX_Email"].ToString();
            shopdb.System_Title();

            string maileaddr = Request["vipemail"];
            string pmaileaddr = Request["vippemail"];

            string smtpaddr = thisReader["YX_Email_Server"].ToString();
            string regemail = thisReader["YX_Email_User"].ToString();
            string pwd = thisReader["YX_Email_Pwd"].ToString();
            string title = "你已成功注册为" + thisReader["YX_WebName"].ToString() + "的会员！";
            string body = thisReader["YX_regmail"].ToString();
            // The body is the YX_regmail text, with {$usermail_username} replaced by vipname as
            // posted, before any cleaning.
            body = body.Replace("{$usermail_username}", Request["vipname"]);

            DrabeTramail mail = new DrabeTramail();
            mail.sendmail(smtpaddr, regemail, pwd, maileaddr, title, body);


        }

        thisReader.Close();
        thisReader.Dispose();
    }
    #endregion
    #region        注册主程序
    /// <summary>
    /// Registration flow. A used e-mail ends the response with a message. A free user name leads to
    /// VipReg, the forum sync, the optional mail and the redirect, in that order. A taken name only
    /// shows a message and returns to Page_Load.
    /// </summary>
    protected void Reg()
    {
        // The e-mail is checked first, so when both the e-mail and the name are taken the user
        // sees only the e-mail message.
        if (IsAgainEmail(ClearInputString(Request["vipemail"], Request["vipemail"].Length)))
        {
            ChangeHope.ChangeHope_fc.Show_Msg("提示：对不起！你所注册邮箱已经被使用，请你换一个邮箱!");
            Response.End();
        }
        if (!IsAgain(ClearInputString(Request["vipname"], Request["vipname"].Length)))
        {
            string strvip;
            strvip = ClearInputString(Request["vipname"], Request["vipname"].Length);
            VipReg();

            //如果开启了论坛，则注册时同步注册论坛用户
            int bbsopen = Exsql.YX_Execint("Select YX_BBSOpen from YX_WebInfo");
            if (bbsopen != 0)
            {
                int bbstype = Convert.ToInt32(ConfigurationSettings.AppSettings["YX_BBSTYPE"]);
                if (bbstype == 1)
                {
                    insert_bbs();
                }
                else if (bbstype == 2)
                {
                    insert_NTbbs();
                }
            }
            string strsql = "select YX_Send from YX_WebInfo";
            string str = ChangHope_DB.Retint(strsql);
            string sql2 = "select YX_SenderEmail from YX_UserParameter";
            string str2 = ChangHope_DB.Retint(sql2);
            // Mail is sent only when both YX_Send and YX_SenderEmail read back as the string "1".
            // SendEmail then checks YX_Send again in its own query.
            if (str2 == "1" && str == "1")//判断是否发送邮件
            {
                SendEmail();
            }
            Response.Redirect("../success.aspx?vipstr=" + strvip);
        }

        else
        {
            ChangeHope.ChangeHope_fc.Show_Msg("提示：对不起！你所注册用户名已经被使用，请你换一个用户名!");
        }
    }
    #endregion
    #region     清除非法字符和多余空格
    /// <summary>
    /// 清除非法字符和多余空格
    /// </summary>
    /// <param name="inputstring">字符串</param>
    /// <param name="maxlength">最大长度</param>
    /// <returns>String</returns>
    private string ClearInputString(string inputstring, int maxlength)
    {
        // Null or empty input gives an empty string. Otherwise the text is trimmed, cut to
        // maxlength, and stripped of every double quote, single quote, angle bracket and space,
        // including inner spaces. Example: "  Tom's <b> " trims to "Tom's <b>" and returns
        // "Tomsb". Callers pass the raw value's own length, and trimming can only shorten it, so
        // the cut leaves their input whole.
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
    #endregion

    /// <summary>
    /// Copies the new member into bbs_user with fixed starting values (face userface/1.gif, role 0,
    /// power 1, experience 10, money 10, activated) and the current time as join and last-visit
    /// time. Returns 1 on success; any exception writes its message and ends the response, while
    /// finally still closes Exsql.
    /// </summary>
    private int insert_bbs()
    {
        try
        {

            Exsql.Open();

            string ipaddr = "";
            ipaddr = Request.ServerVariables["REMOTE_ADDR"];
            string pwd = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(ChangeHope_fc.newstr(ClearInputString(Request["vippassword"], Request["vippassword"].Length)), "md5");
            string sql = "insert into bbs_user (name,password,sex,email,face,roleid,power,experience,lastip,islock,money,lasttime,jointime,isactivated) values (@name,@password,@sex,@email,@face,@roleid,@power,@experience,@lastip,@islock,@money,@lasttime,@jointime,@isactivated)";
            SqlCommand myCommand = new SqlCommand(sql, Exsql.con);
            myCommand.Parameters.Add(new SqlParameter("@name", System.Data.SqlDbType.VarChar, 50));
            myCommand.Parameters.Add(new SqlParameter("@password", System.Data.SqlDbType.VarChar, 50));
            myCommand.Parameters.Add(new SqlParameter("@sex", System.Data.SqlDbType.Int));
            myCommand.Parameters.AddWithValue("@email", Request["vipemail"] ?? "");
            myCommand.Parameters.Add(new SqlParameter("@face", System.Data.SqlDbType.VarChar, 50));
            myCommand.Parameters.Add(new SqlParameter("@roleid", System.Data.SqlDbType.Int));
            myCommand.Parameters.Add(new SqlParameter("@power", System.Data.SqlDbType.Int));
            myCommand.Parameters.Add(new SqlParameter("@experience", System.Data.SqlDbType.Int));
            myCommand.Parameters.Add(new SqlParameter("@lastip", System.Data.SqlDbType.VarChar, 50));
            myCommand.Parameters.Add(new SqlParameter("@islock", System.Data.SqlDbType.Int));
            myCommand.Parameters.Add(new SqlParameter("@money", System.Data.SqlDbType.Int));
            myCommand.Parameters.Add(new SqlParameter("@lasttime", System.Data.SqlDbType.DateTime));
            myCommand.Parameters.Add(new SqlParameter("@jointime", System.Data.SqlDbType.DateTime));
            myCommand.Parameters.Add(new SqlParameter("@isactivated", System.Data.SqlDbType.Int));
            // Name and e-mail go in as posted, uncleaned. The password hash is built from the
            // cleaned password as in VipReg and stored upper-case.
            myCommand.Parameters["@name"].Value = Request["vipname"];
            myCommand.Parameters["@password"].Value = pwd.ToUpper();
            // A missing vipsex converts to 0; a non-numeric value throws and ends the request
            // through the catch below.
            myCommand.Parameters["@sex"].Value = Convert.ToInt16(Request["vipsex"]);
            myCommand.Parameters["@face"].Value = "userface/1.gif";
            myCommand.Parameters["@roleid"].Value = 0;
            myCommand.Parameters["@power"].Value = 1;
            myCommand.Parameters["@experience"].Value = 10;
            myCommand.Parameters["@lastip"].Value = ipaddr;
            myCommand.Parameters["@islock"].Value = 0;
            myCommand.Parameters["@money"].Value = 10;
            myCommand.Parameters["@lasttime"].Value = System.DateTime.Now;
            myCommand.Parameters["@jointime"].Value = System.DateTime.Now;
            myCommand.Parameters["@isactivated"].Value = 1;

            myCommand.ExecuteNonQuery();
            return 1;
        }
        catch (Exception e)
        { Response.Write(e.Message + "ss"); Response.End(); return -1; }
        finally
        { Exsql.Close(); }
    }

    /// <summary>
    /// Copies the new member into the DNT forum tables in three steps: the DNT_users row with fixed
    /// defaults and the MD5 hash in lower case, a dnt_userfields row for the new uid, and an update
    /// of dnt_statistics. Errors write the message and end the response, and Exsql is closed in
    /// finally.
    /// </summary>
    private int insert_NTbbs()
    {
        try
        {

            Exsql.Open();

            string ipaddr = "";
            ipaddr = Request.ServerVariables["REMOTE_ADDR"];
            string pwd = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(ChangeHope_fc.newstr(ClearInputString(Request["vippassword"], Request["vippassword"].Length)), "md5");
            string sql = "insert into DNT_users (username,password,groupid,regip,oltime,email,sigstatus,pmsound,showemail,newsletter,newpm,newpmcount,onlinestate) values (@username,@password,@groupid,@regip,@oltime,@email,@sigstatus,@pmsound,@showemail,@newsletter,@newpm,@newpmcount,@onlinestate)";
            SqlCommand myCommand = new SqlCommand(sql, Exsql.con);
            myCommand.Parameters.Add(new SqlParameter("@username", System.Data.SqlDbType.VarChar, 50));
            myCommand.Parameters.Add(new SqlParameter("@password", System.Data.SqlDbType.VarChar, 50));
            myCommand.Parameters.Add(new SqlParameter("@groupid", System.Data.SqlDbType.Int));
            myCommand.Parameters.Add(new SqlParameter("@regip", System.Data.SqlDbType.VarChar, 50));
            myCommand.Parameters.Add(new SqlParameter("@oltime", System.Data.SqlDbType.Int));
            myCommand.Parameters.Add(new SqlParameter("@email", System.Data.SqlDbType.VarChar, 50));
            myCommand.Parameters.Add(new SqlParameter("@sigstatus", System.Data.SqlDbType.Int));
            myCommand.Parameters.Add(new SqlParameter("@pmsound", System.Data.SqlDbType.VarChar, 50));
            myCommand.Parameters.Add(new SqlParameter("@showemail", System.Data.SqlDbType.Int));
            myCommand.Parameters.Add(new SqlParameter("@newsletter", System.Data.SqlDbType.Int));
            myCommand.Parameters.Add(new SqlParameter("@newpm", System.Data.SqlDbType.Int));
            myCommand.Parameters.Add(new SqlParameter("@newpmcount", System.Data.SqlDbType.Int));
            myCommand.Parameters.Add(new SqlParameter("@onlinestate", System.Data.SqlDbType.Int));

            myCommand.Parameters["@username"].Value = Request["vipname"];
            myCommand.Parameters["@password"].Value = pwd.ToLower();
            myCommand.Parameters["@groupid"].Value = 10;
            myCommand.Parameters["@regip"].Value = ipaddr;
            myCommand.Parameters["@oltime"].Value = 3;
            myCommand.Parameters["@email"].Value = Request["vipemail"];
            myCommand.Parameters["@sigstatus"].Value = 1;
            myCommand.Parameters["@pmsound"].Value = 1;
            myCommand.Parameters["@showemail"].Value = 1;
            myCommand.Parameters["@newsletter"].Value = 1;
            myCommand.Parameters["@newpm"].Value = 0;
            myCommand.Parameters["@newpmcount"].Value = 1;
            myCommand.Parameters["@onlinestate"].Value = 1;


            myCommand.ExecuteNonQuery();

            //查询出用户的uid

            Exsql.Open();
            SqlCommand uidCommand = new SqlCommand("select uid from dnt_users where username=@username", Exsql.con);
            uidCommand.Parameters.AddWithValue("@username", Request["vipname"] ?? "");
            // The uid is looked up by user name after the insert. With no match ExecuteScalar
            // gives null, which Convert.ToInt32 turns into 0; with several matches the first row
            // returned is used.
            int uid = Convert.ToInt32(uidCommand.ExecuteScalar());
            Exsql.Open();
            //往dnt_userfield里插入该用户的UID
            sql = "insert into dnt_userfields(uid) values(" + uid + ")";
            Exsql.YX_ExecSql(sql);
            Exsql.Open();
            //更新统计表
            sql = "update dnt_statistics set totalusers=totalusers+1,lastusername=@lastusername,lastuserid=" + uid + ",highestonlineusercount=2,highestonlineusertime=@onlinetime";
            SqlCommand statCommand = new SqlCommand(sql, Exsql.con);
            statCommand.Parameters.AddWithValue("@lastusername", Request["vipname"] ?? "");
            statCommand.Parameters.AddWithValue("@onlinetime", System.DateTime.Now.ToString());
            statCommand.ExecuteNonQuery();
            return 1;
        }
        catch (Exception e)
        { Response.Write(e.Message + "ss"); Response.End(); return -1; }
        finally
        { Exsql.Close(); }
    }

    //判断会员数量
    public void checknum()
    {
        // Counts all yx_userinfo rows and shows a notice through ChangeHope_CMS.Show_Msg when
        // there is more than one; it uses its own YX_sql instance and closes it afterwards.
        string sql = "select count(*) from yx_userinfo";
        int retsum = 0;
        ChangeHope.YX_sql executesql = new ChangeHope.YX_sql();// 执行返回语句
        retsum = executesql.YX_Execint(sql);
        if (retsum > 1)
        {
            ChangeHope_CMS.Show_Msg("你使用的是下载版，限制会员为500个，请到官方购卖正式版本", "http://www.vendor.example");
        }
        executesql.Close();
    }
}
