/*
 * Renders the shop page of the member named by the uin query value and handles two actions on it.
 * With Action=CollOk the logged-in user, read from the encrypted site cookie, is recorded in
 * YX_Collection against this shop. With Action=Save a buyer's message to the seller is stored in
 * YX_Vote once the session verify code matches. On a first request the showshop template is loaded
 * and each {$...$} placeholder is filled by a helper, and each helper resolves uin to a YX_UserID
 * with its own query. The Exsql field is shared: Page_Load opens it and most helpers call Close on
 * it in their finally blocks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;
using RALTAFEN.ProductPages;
using ChangeHope;

public class showShop : System.Web.UI.Page
{
    /// <summary>
    /// Shared connection wrapper; the Save insert binds its command to Exsql.con directly, and the
    /// helpers below close it in finally blocks.
    /// </summary>
    ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        // All work, including both actions, happens only when uin is present; without it the page
        // writes nothing.
        if (Request["uin"] != null)
        {   
            // uin is the shop owner's YX_User name, URL-decoded; it is reused in the redirect
            // targets and, on first load, checked against the user and shop tables.
            string uin = Server.UrlDecode(Request["uin"]);
            if (uin == "")
            {
                ChangeHope_fc.Show_Msg("操作错误1", "Erro.aspx");
            }
            
            // CollOk adds this shop to the visitor's collection; the user name is the CH_username
            // cookie value after ProductCMS.Decrypt, and it is empty when the cookie is missing.
            if (Request["Action"] == "CollOk")
            {
                string YX_COLLUSER = Request.Cookies[ProductCMS.GetCookieName()] == null ? "" : ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()]["CH_username"]) + "";
                if (YX_COLLUSER == "")
                {
                    ChangeHope_fc.Show_Msg("你还没有登陆，请登陆！", "yx_viplogin.aspx");
                }
                int YX_SHOPID = 0;
                string YX_SHOPNAME = "";
                // Checknumber turns ShopId into an int so it is appended as a number, while the
                // shop name goes through newstr before it is quoted into the statement text.
                YX_SHOPID = ChangeHope.ChangeHope_fc.Checknumber(Request["ShopId"]);
                YX_SHOPNAME = ChangeHope.ChangeHope_fc.newstr(Request["Shopname"]);
                // Only the collecting user name is bound as a parameter; the row is stored with
                // YX_TypeClass 1.
                string Sqlcoll = "insert into YX_Collection (YX_CollUser,YX_CollName,YX_CollID,YX_TypeClass) values (@YX_CollUser,'"+YX_SHOPNAME+"'," + YX_SHOPID + ",1)";
                try
                {
                    Exsql.YX_ExecSql(Sqlcoll, new SqlParameter("@YX_CollUser", YX_COLLUSER));
                }
                catch
                {
                    Exsql.Close();
                    ChangeHope_fc.Show_Msg("收藏失败", "showShop.aspx?uin=" + uin);
                }
                finally
                {
                    Exsql.Close();
                }
                // After a successful insert the visitor is sent back to the same shop page with a
                // success message.
                ChangeHope_fc.Show_Msg("恭喜收藏成功", "showShop.aspx?uin=" + uin);
            }
            #region \\添加留言
            // Save stores a message from a logged-in buyer to the seller; the buyer id is the
            // CH_userid cookie value, not a form field.
            if (Request["Action"] == "Save")
            {
                string maiid = Request.Cookies[ProductCMS.GetCookieName()] == null ? "" : Request.Cookies[ProductCMS.GetCookieName()]["CH_userid"] + "";
                if (maiid == "")
                {
                    ChangeHope_fc.Show_Msg("你还没有登陆，请登陆！", "yx_viplogin.aspx");
                }
                // sellid is the seller's YX_UserID that Hope_ShopVote writes into the form; a
                // match with the buyer id means the seller is writing to their own shop, which is
                // refused and the response ended.
                if (Request.Form["sellid"].CompareTo(maiid) == 0)
                {
                    ChangeHope_fc.Show_Msg("自己不能给自己留言", "showshop.aspx?uin=" + uin + "");
                    Response.End();
                }
                // yzm becomes 1 only when a CheckCode is in session and equals the posted
                // verifycode; a wrong code ends the response, and with no session code the insert
                // below is skipped, so nothing is stored.
                int yzm = 0;
                string sysyzm = Request["verifycode"];
                if (Session["CheckCode"] != null)
                {
                    if (sysyzm != Session["CheckCode"].ToString())
                    {
                        ChangeHope_fc.Show_Msg("验证码不正确！");
                        Response.End();
                    }
                    else
                    {
                        yzm = 1;
                    }
                }
                if (yzm == 1)
                {
                    string YX_Savevotesql = "insert into YX_Vote (YX_SellUser,YX_maiuser,YX_VoteContent,YX_ProID) " +
                                "values (@YX_SellUser,@YX_maiuser,@YX_VoteContent,@YX_ProID)";
                    // The command runs on Exsql.con itself, which is why Exsql.Open must come
                    // before ExecuteNonQuery.
                    SqlCommand m_Sqlmdcommand = new SqlCommand(YX_Savevotesql, Exsql.con);
                    m_Sqlmdcommand.Parameters.Add(new SqlParameter("@YX_SellUser", SqlDbType.BigInt, 8));
                    m_Sqlmdcommand.Parameters.Add(new SqlParameter("@YX_maiuser", SqlDbType.BigInt, 8));
                    m_Sqlmdcommand.Parameters.Add(new SqlParameter("@YX_VoteContent", SqlDbType.VarChar, 200));
                    m_Sqlmdcommand.Parameters.Add(new SqlParameter("@YX_ProID", SqlDbType.BigInt, 8));
                    // sellid and maiid are converted to int for the BigInt parameters, and
                    // Convert.ToInt32 throws here, outside the try, on non-numeric text; shopid is
                    // passed as the posted string and leavemsgarea as raw text.
                    m_Sqlmdcommand.Parameters[0].Value = Convert.ToInt32(Request.Form["sellid"]);
                    m_Sqlmdcommand.Parameters[1].Value = Convert.ToInt32(maiid);
                    m_Sqlmdcommand.Parameters[2].Value = Request.Form["leavemsgarea"];
                    m_Sqlmdcommand.Parameters[3].Value = Request.Form["shopid"];
                    try
                    {
                        Exsql.Open();
                        m_Sqlmdcommand.ExecuteNonQuery();
                        Exsql.Close();
                    }
                    catch
                    {
                        ChangeHope_fc.Show_Msg("留言失败");
                    }
                    finally
                    {
                        Exsql.Close();
                    }
                    ChangeHope_fc.Show_Msg2("留言成功");
                }
            }
            #endregion
            #region //读取数据
            // The page markup is built only on a first request; the user must exist and must own a
            // shop, otherwise the request is handed to Erro.aspx.
            if (!IsPostBack)
            {
                Exsql.Open();
                if (ChangeHope.ChangHope_DB.RetBoolUser(uin) != true)
                {
                    Server.Transfer("Erro.aspx");
                    Response.End();
                }
                if (ChangeHope.ChangHope_DB.RetBoolUserShop(uin) != true)
                {
                    Server.Transfer("Erro.aspx");
                    Response.End();
                }
                string str = "";
                StringBuilder builder = new StringBuilder();

                ChangeHope_CMS cms_obj = new ChangeHope_CMS();
                // The showshop template goes through the same tag steps as the site's other pages,
                // with ReplaceHtmlTag run a second time after GetStaticTag so the output of the
                // static pass is also processed.
                str = cms_obj.GetMob("showshop", cms_obj.TemplateID());
                str = cms_obj.GetUserTag(str);
                str = cms_obj.ReplaceHtmlTag(str);
                str = cms_obj.GetStaticTag(str);
                str = cms_obj.ReplaceHtmlTag(str);
                builder.Append(str);

             
                // Each placeholder is filled by a helper that runs its own queries for this uin;
                // several of these fragments themselves carry {$Hope_SitUrl$} and {$Hope_Skin$}
                // placeholders.
                builder.Replace("{$Hope_AD$}", Hope_AD());
                builder.Replace("{$Hope_Tname$}", Server.HtmlEncode(ChangeHope.ChangHope_ExcUser.User_column("YX_Userinfo", uin, "YX_UserTname", "YX_User").ToString()));
                builder.Replace("{$Hope_Notice$}", Hope_ShopInfo("YX_Notice"));
                builder.Replace("{$Hope_ShopLogo$}", Hope_ShopInfo("YX_SHOPLogo"));
                // uin is URL-encoded again for use inside the template's links.
                builder.Replace("{$Hope_ShopUser$}", Server.UrlEncode(Request["uin"]));
                builder.Replace("{$Hope_ShopProNum$}", Hope_ShopProNum());
                try
                {
                    // If Hope_ShopInfo returned an empty string after an error, Convert.ToDateTime
                    // throws; the message is written out and {$Hope_ShopDate$} stays in the page.
                    builder.Replace("{$Hope_ShopDate$}", Convert.ToDateTime(Hope_ShopInfo("YX_CreateShopTime")).ToString("yyyy-MM-dd"));
                }
                catch (Exception exc)
                {
                    Response.Write(exc.Message);
                }
                // The QQ number is looked up with the quote-doubled uin and formatted by
                // dis_userQQ.
                builder.Replace("{$Hope_ShopQQ$}", cms_obj.dis_userQQ(Exsql.YX_GetObj("select YX_UserQQ from YX_Userinfo where YX_User='"+SqlText(Request["uin"])+"'").ToString()));
                builder.Replace("{$Hope_ShopArea$}", Hope_ShopArea());
                builder.Replace("{$Hope_ShopProClass$}", Hope_ShopProClass());
                builder.Replace("{$Hope_ShopLink$}", Hope_ShopLink());
                builder.Replace("{$Hope_ShopVote$}", Hope_ShopVote());
                builder.Replace("{$Hope_ShopVoteContent$}", Hope_ShopVoteContent());
                // Hope_CollectionShopId is called once per placeholder, each call querying YX_Shop
                // again; index 0 is the shop id, index 1 the shop name.
                builder.Replace("{$YX_Collection$}", Hope_CollectionShopId()[0]);
                builder.Replace("{$YX_ShopName$}", Hope_CollectionShopId()[1]);
                builder.Replace("{$Hope_ShopTj$}", Hope_ShopTj());
                builder.Replace("{$Hope_ShopCssDirName$}", Hope_ShopCssDirName());
                // Skin replacement has to follow the fragment placeholders, because the class list
                // and the message form contain {$Hope_Skin$}; doing it earlier would leave those
                // unreplaced.
                builder.Replace("{$Hope_Skin$}", cms_obj.SitSkinName());
                builder.Replace("{$Hope_ymclass$}", dislbclass());
                // A last static-tag pass runs over the assembled page, which now includes the
                // helper fragments.
                str = cms_obj.GetStaticTag(builder.ToString());

                Response.Write(str);
                Exsql.Close();
            }
            #endregion
        }
    }
    #region //显示自定义模板
    /// <summary>
    /// Returns the CSS name of the shop's chosen template: uin resolves to YX_UserID, the subquery
    /// picks the shop's YX_ShopTemplate id and the outer query reads its YX_Cssname.
    /// </summary>
    public string Hope_ShopCssDirName()
    {
        // Like the helpers below, it re-reads uin through newstr rather than using the decoded
        // value from Page_Load.
        string uin = ChangeHope.ChangeHope_fc.newstr(Request["uin"]);
        if (uin == "")
        {
            ChangeHope_fc.Show_Msg("操作错误2", "Erro.aspx");
        }
        int YX_shopuserid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + uin + "'"));
        string sqlcssname = "select YX_Cssname from YX_ShopTemplate where YX_id=(select YX_ShopTemplate from YX_Shop where YX_ShopUserID="+YX_shopuserid+") ";
        return Exsql.YX_GetObj(sqlcssname).ToString();
    }
    /// <summary>
    /// Returns the shop's ad title and ad phone joined by a comma, e.g. title Sale and phone 123
    /// give "Sale,123"; on any error the message is written to the response and an empty string is
    /// returned.
    /// </summary>
    private string Hope_ShopAd()
    {
        try
        {
            string uin = ChangeHope.ChangeHope_fc.newstr(Request["uin"]);
            if (uin == "")
            {
                ChangeHope_fc.Show_Msg("操作错误2", "Erro.aspx");
            }
            int YX_shopuserid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + uin + "'"));
            string YX_ADTitle = Exsql.YX_GetObj("select YX_ADtitle from YX_Shop where YX_ShopUserId=" + YX_shopuserid + "").ToString();
            string YX_BannerText = Exsql.YX_GetObj("select YX_ADTel from YX_Shop where YX_ShopUserId=" + YX_shopuserid + "").ToString();
            string YX_BANCE = Exsql.YX_GetObj("select YX_banercontent from YX_Shop where YX_ShopUserId=" + YX_shopuserid + "").ToString();

            return YX_ADTitle + "," + YX_BannerText;
        }
        catch (Exception exp)
        {
            Response.Write(exp.Message);
        }
        finally
        {
            Exsql.Close();
        }
        return "";
    }
    /// <summary>
    /// Returns the shop's YX_banercontent text, or an empty string after writing the error message.
    /// </summary>
    private string Hope_ShopAd_B()
    {
        try
        {
            string uin = ChangeHope.ChangeHope_fc.newstr(Request["uin"]);
            if (uin == "")
            {
                ChangeHope_fc.Show_Msg("操作错误3", "Erro.aspx");
            }
            int YX_shopuserid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + uin + "'"));
            string YX_BANCE = Exsql.YX_GetObj("select YX_banercontent from YX_Shop where YX_ShopUserId=" + YX_shopuserid + "").ToString();

            return YX_BANCE;
        }
        catch (Exception exp)
        {
            Response.Write(exp.Message);
        }
        finally
        {
            Exsql.Close();
        }
        return "";
    }
    /// <summary>
    /// Reads one column of the owner's YX_Shop row; zdname is placed into the select list as text,
    /// so callers pass fixed column names such as YX_Notice or YX_SHOPLogo, and any error yields an
    /// empty string.
    /// </summary>
    private string Hope_ShopInfo(string zdname)
    {
        try
        {
            string uin = ChangeHope.ChangeHope_fc.newstr(Request["uin"]);
            if (uin == "")
            {
                ChangeHope_fc.Show_Msg("操作错误4", "Erro.aspx");
            }
            int YX_shopuserid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + uin + "'"));
            string ShopInfo = Exsql.YX_GetObj("select " + zdname + " from YX_Shop where YX_ShopUserId=" + YX_shopuserid + "").ToString();
            return ShopInfo;
        }
        catch (Exception exp)
        {
            Response.Write(exp.Message);
        }
        finally
        {
            Exsql.Close();
        }
        return "";
    }
    /// <summary>
    /// Counts all YX_Product rows owned by the shop user and returns the count as text, or an empty
    /// string on error.
    /// </summary>
    private string Hope_ShopProNum()
    {
        try
        {
            string uin = ChangeHope.ChangeHope_fc.newstr(Request["uin"]);
            if (uin == "")
            {
                ChangeHope_fc.Show_Msg("操作错误5", "Erro.aspx");
            }
            int YX_shopuserid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + uin + "'"));
            string ShopInfo = Exsql.YX_GetObj("select count(*) from YX_Product where YX_UserId=" + YX_shopuserid + "").ToString();
            return ShopInfo;
        }
        catch (Exception exp)
        {
            Response.Write(exp.Message);
        }
        finally
        {
            Exsql.Close();
        }
        return "";
    }
    /// <summary>
    /// YX_Area holds comma-separated area ids; the first is always looked up, the second only when
    /// it is not "0". For ids 3,0 the result is the first area's name alone; for 3,15 it is that
    /// name, then "--", then the second name.
    /// </summary>
    private string Hope_ShopArea()
    {
        try
        {
            string uin = ChangeHope.ChangeHope_fc.newstr(Request["uin"]);
            if (uin == "")
            {
                ChangeHope_fc.Show_Msg("操作错误6", "Erro.aspx");
            }
            string shoparea = Exsql.YX_GetObj("select YX_Area from YX_Userinfo where YX_User='" + uin + "'").ToString();
            string[] areastr = ChangeHope.ChangeHope_fc.ret_Arry(shoparea, ',');
            string shengid = Exsql.YX_GetObj("select YX_areaname from YX_Area where YX_id=" + Convert.ToInt32(areastr[0]) + "").ToString();
            string cityid = "";
            if (areastr[1] != "0")
            {
                cityid = "--"+Exsql.YX_GetObj("select YX_areaname from YX_Area where YX_id=" + Convert.ToInt32(areastr[1]) + "");
            }
            return shengid + cityid;
        }
        catch (Exception exp)
        {
            Response.Write(exp.Message);
        }
        finally
        {
            Exsql.Close();
        }
        return "";
    }
    //显示产品分类
    private string Hope_ShopProClass()
    {
        // Builds the product class list: Pro_ShopProClass returns one row per class with the id in
        // column 0 and the name in column 1, and each row links back to this page with ClassId
        // plus a product count from a further query.
        string uin = ChangeHope.ChangeHope_fc.newstr(Request["uin"]);
        if (uin == "")
        {
            ChangeHope_fc.Show_Msg("操作错误6", "Erro.aspx");
        }
        int YX_shopuserid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + uin + "'"));
        StringBuilder strb = new StringBuilder();
        // The procedure runs on its own YX_sql instance, while the per-row counts use the shared
        // Exsql, which is closed in finally.
        YX_sql mysql = new YX_sql();
        YX_sql.YX_ProceducreParameter[] para = new YX_sql.YX_ProceducreParameter[1];
        para[0].L_dbtPType = SqlDbType.Int;
        para[0].L_iPSize = 4;
        para[0].L_obPValue = YX_shopuserid;
        para[0].L_pdDirection = ParameterDirection.Input;
        para[0].L_strPName = "@Uid";
        DataSet ds = mysql.YX_PROCEDURE_DataSet("Pro_ShopProClass", para);
        DataTable dt = ds.Tables[0];
        try
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                strb.Append("<tr height=20px bgcolor='#EBF8FC'><td><a href='?uin=" + uin + "&ClassId=" + dr[0].ToString() + "'>&nbsp;<img src={$Hope_SitUrl$}{$Hope_Skin$}images/shop_class.gif>&nbsp;" + dr[1].ToString() + "(" + Exsql.YX_Execint("select count(*) from YX_Product where YX_shopclassid=" +Convert.ToInt32(dr[0])+" and YX_Userid="+YX_shopuserid+"").ToString() + ")</a></td></tr>\n");

            }
        }
        catch (Exception exp)
        {
            // Errors are rethrown with only the message, so the original exception type and stack
            // trace are not kept.
            throw new Exception(exp.Message);
        }
        finally
        {
            Exsql.Close();
        }
        // The rows are wrapped in a table afterwards; with no classes the result is an empty
        // table.
        strb.Insert(0, "<table width='100%' cellSpacing=1 cellPadding=0>");
        strb.Insert(strb.Length, "</table>");
        return strb.ToString();
    }
    //显示友情链接
    private string Hope_ShopLink()
    {
        // Lists the shop's friend links from Proc_ShopLink: each row links to showshop.aspx for
        // its YX_SetUsername, with column 1 as the link text; read errors are ignored and the
        // reader is closed in finally.
        string uin = ChangeHope.ChangeHope_fc.newstr(Request["uin"]);
        if (uin == "")
        {
            ChangeHope_fc.Show_Msg("操作错误6", "Erro.aspx");
        }
        int YX_shopuserid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + uin + "'"));
        StringBuilder strb = new StringBuilder();
        YX_sql mysql = new YX_sql();
        YX_sql.YX_ProceducreParameter[] para = new YX_sql.YX_ProceducreParameter[1];
        para[0].L_dbtPType = SqlDbType.Int;
        para[0].L_iPSize = 4;
        para[0].L_obPValue = YX_shopuserid;
        para[0].L_pdDirection = ParameterDirection.Input;
        para[0].L_strPName = "@Uid";
        SqlDataReader dr = Exsql.YX_PROCEDURE_DataReader("Proc_ShopLink", para);
        try
        {
            while (dr.Read())
            {
                     strb.Append("<tr height=20px bgcolor='#EBF8FC'><td><a href=showshop.aspx?uin=" + dr["YX_SetUsername"].ToString() + ">&nbsp;" + dr[1].ToString() + "</a></td></tr>\n");
            }
        }
        catch
        {

        }
        finally
        {
            dr.Close();
        }
        strb.Insert(0, "<table width='100%' cellSpacing=1 cellPadding=0>");
        strb.Insert(strb.Length, "</table>");
        return strb.ToString();
    }
    //显示热销推荐
    private string Hope_ShopTj()
    {
        // Shows up to six recommended products (YX_sptj=1) of this shop side by side in one table
        // row; the SQL text is handed to the ShowSql procedure as its @str argument, declared
        // VarChar 500.
        String str = "<table width='100%'><tr>";
        StringBuilder strb = new StringBuilder();
        int YX_shopuserid = Exsql.YX_Execint("select yx_userid from yx_userinfo where yx_user='" + SqlText(HttpContext.Current.Request["uin"]) + "'");
        string sql = "select top 6 * from yx_product where yx_userid=" + Exsql.YX_Execint("select yx_userid from yx_userinfo where yx_user='" + SqlText(HttpContext.Current.Request["uin"]) + "'") + " and YX_sptj=1";
        string YX_proname = "";
        YX_sql.YX_ProceducreParameter[] para = new YX_sql.YX_ProceducreParameter[1];
        para[0].L_dbtPType = SqlDbType.VarChar;
        para[0].L_iPSize = 500;
        para[0].L_obPValue = sql;
        para[0].L_pdDirection = ParameterDirection.Input;
        para[0].L_strPName = "@str";
        SqlDataReader dr = Exsql.YX_PROCEDURE_DataReader("ShowSql", para);
        try
        {
            while (dr.Read())
            {

                strb.Append(" <TD valign=top> <TABLE cellSpacing=1 width=\"45%\" border=0>\n<TBODY><TR>\n<TD><a href=\"{$Hope_SitUrl$}ShowProduct.aspx?YX_MID=" + dr["YX_ID"].ToString() + "\"><IMG ");
                strb.Append(" style=\"BORDER-RIGHT: #c0c0c0 1px solid; BORDER-TOP: #c0c0c0 1px solid; BORDER-LEFT: #c0c0c0 1px solid; BORDER-BOTTOM: #c0c0c0 1px solid\" ");
                strb.Append(" height=80 src=\"" + dr["YX_Spic"].ToString() + "\" width=80 border=1></a></TD></TR>\n");
                // yx_progmfs 0 labels the price as a fixed price; any other value labels it as an
                // auction price.
                if (Convert.ToInt32(dr["yx_progmfs"]) == 0)
                {
                    YX_proname = "一口价";
                }
                else
                {
                    YX_proname = "拍卖价";
                }
                strb.Append("<TR height=25px> <TD><FONT color=#ff7916><a href=\"{$Hope_SitUrl$}ShowProduct.aspx?YX_MID=" + dr["YX_ID"].ToString() + "\">" + ChangeHope_fc.newstr(dr["YX_ProductName"].ToString(), 100) + "</a><br><SPAN id=html_tem_price>" + dr["yx_proprice"].ToString() + "</span></FONT><br>" + YX_proname + "</TD></TR></TBODY></TABLE> </TD>");
            }

        }
        catch
        {

        }
        finally
        {
            // Reader errors are swallowed, so a failure partway leaves only the cells built so
            // far.
            dr.Close();
            Exsql.Close();
        }
        str = str + strb.ToString();
        str += "</tr></table>";
        return str;
    }
    //显示留言
    private string Hope_ShopVote()
    {
        // The message form is shown only to a visitor whose site cookie has a non-empty decrypted
        // CH_username; everyone else gets the login prompt at the end.
        if (HttpContext.Current.Request.Cookies[ProductCMS.GetCookieName()] != null)
        {
            if (ProductCMS.Decrypt(HttpContext.Current.Request.Cookies[ProductCMS.GetCookieName()]["CH_username"]) != "")
            {
                int YXshopid = 0;
                // The shop id lookup runs as text through ShowSql; taking Rows[0] requires the
                // owner to have a YX_Shop row.
                string YXSHOPIDSQL = "select YX_ShopID from YX_Shop where YX_shopuserid=(select YX_UserID from YX_Userinfo where YX_User='" + SqlText(Request["uin"]) + "') ";
                YX_sql.YX_ProceducreParameter[] para = new YX_sql.YX_ProceducreParameter[1];
                para[0].L_dbtPType = SqlDbType.VarChar;
                para[0].L_iPSize = 200;
                para[0].L_obPValue = YXSHOPIDSQL;
                para[0].L_pdDirection = ParameterDirection.Input;
                para[0].L_strPName = "@str";
                YXshopid = Convert.ToInt32(Exsql.YX_PROCEDURE_DataSet("ShowSql", para).Tables[0].Rows[0][0]);
                StringBuilder strb = new StringBuilder();
                // The form posts back to this page with Action=Save, which the Save branch of
                // Page_Load handles.
                strb.Append("<FORM onsubmit='return checkleavemsg()' method='post' action='?uin=" + HttpUtility.HtmlAttributeEncode(Server.UrlEncode(Request["uin"])) + "&Action=Save'>");
                strb.Append(@"<SPAN 
                id=html_tem_msgPage>
                <DIV><IMG height='11' src='{$Hope_SitUrl$}{$Hope_Skin$}images/logo_question.gif' width='16'>咨询或评论:(字数在2~250之间）</DIV>
                <DIV>
                  <textarea onKeyUp='CountWord(this,200) ' tabindex='1' name='leavemsgarea' rows='10' cols='50' id='leavemsgarea'></textarea>
                </DIV>
                <DIV>请输入右侧验证码:<INPUT tabIndex='2' id='verifycode' maxLength='4' size='16' name='verifycode' msg='附加码长度为4字节' min='4'><iframe height='40' id='ifrm' width='70' frameborder='0' scrolling='no' src='include/Image.aspx' ></iframe><span onclick='refreshImg()' style='cursor:hand'>刷 新</span><a name='nn1'></a></DIV>
                <DIV>
                  <INPUT tabIndex='3' type='submit' value='确 定' name='Submit'>
                  <INPUT tabIndex='4' type='reset' value=' 清 空 ' name='Submit'>");
                // Hidden sellid and shopid carry the seller's YX_UserID and shop id that the Save
                // branch binds into YX_Vote; maiid is written too, but Save takes the buyer id
                // from the cookie.
                strb.Append("<input name='sellid' type='hidden' value='" + Exsql.YX_Execint("select YX_UserID  from YX_userinfo where YX_user='" + SqlText(Request["uin"]) + "'") + "' />");
                strb.Append("<input name='shopid' type='hidden' value='" + YXshopid + "' />");
                strb.Append("<input name='maiid' type='hidden' value='" + HttpContext.Current.Request.Cookies[ProductCMS.GetCookieName()]["CH_userid"] + "' />");
                strb.Append(@"</DIV>
                    </FORM>");
                return strb.ToString();
            }
        }
        return "<p><p>---你还没有登录,留言请登陆!---";
    }
    //显示留言内容分页
    private string Hope_ShopVoteContent()
    {
        // Pages the shop's messages six at a time: ShowVote returns all rows for the seller, and
        // startnum from the query string picks the first row shown.
        ChangeHope_CMS cms = new ChangeHope_CMS();
        StringBuilder strb = new StringBuilder();
        int YX_shopuserid = Exsql.YX_Execint("select YX_UserID  from YX_userinfo where YX_user='" + SqlText(Request["uin"]) + "'");
        YX_sql.YX_ProceducreParameter[] para = new YX_sql.YX_ProceducreParameter[1];
        para[0].L_dbtPType = SqlDbType.Int;
        para[0].L_iPSize = 4;
        para[0].L_obPValue = YX_shopuserid;
        para[0].L_pdDirection = ParameterDirection.Input;
        para[0].L_strPName = "@Uid";
        DataSet ds = Exsql.YX_PROCEDURE_DataSet("ShowVote", para);
        DataTable dt = ds.Tables[0];
        string usern = "";
        // owner is true when the visitor's CH_userid cookie equals the shop user id; only then are
        // reply links offered.
        bool owner = HttpContext.Current.Request.Cookies[ProductCMS.GetCookieName()] != null && Convert.ToInt32(HttpContext.Current.Request.Cookies[ProductCMS.GetCookieName()]["CH_userid"]) == YX_shopuserid;
        int startnum = 0;
        if (HttpContext.Current.Request.QueryString["startnum"] != null)
        {
            startnum = Convert.ToInt32(HttpContext.Current.Request.QueryString["startnum"]);
        }
        // Rows startnum through startnum+5 are shown, stopping at the end of the table; e.g.
        // startnum 6 with 10 rows shows rows 6 to 9.
        for (int i = startnum; i < dt.Rows.Count && i < startnum + 6; i++)
        {
            DataRow dr = dt.Rows[i];
            usern = Exsql.YX_GetObj("select YX_User from YX_Userinfo where YX_Userid=" + Convert.ToInt32(dr["YX_maiuser"])).ToString();
            // Rows alternate classes by position, so i 0 gets shopvote1, i 1 gets shopvote2 and so
            // on; each message is followed by a row holding the shop owner's reply.
            if (((i + 1) % 2) == 0)
            {
                strb.Append("<tr class='shopvote2' height='25'><td width='15%' align=center>" + Server.HtmlEncode(usern) + ":</td><td>" + Server.HtmlEncode(dr["YX_votecontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + dr["YX_votetiem"].ToString() + "]</td></tr>");
                strb.Append("<tr class='shopvote2' height='25'><td width='15%' align=center>店长回复：</td><td>" + Server.HtmlEncode(dr["YX_hfcontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + dr["YX_voidhftime"].ToString() + "]</td></tr>");

            }
            else
            {
                strb.Append("<tr class='shopvote1' height='25'><td width='15%' align=center>" + Server.HtmlEncode(usern) + "</td><td>" + Server.HtmlEncode(dr["YX_votecontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + dr["YX_votetiem"].ToString() + "]</td></tr>");
                strb.Append("<tr class='shopvote2' height='25'><td width='15%' align=center>店长回复：</td><td>" + Server.HtmlEncode(dr["YX_hfcontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + dr["YX_voidhftime"].ToString() + "]</td></tr>");

            }
            // An owner sees a reply link only on messages whose YX_hfcontent is empty; it opens
            // YX_ShopVotere.aspx with the product and message ids.
            if (owner && dr["YX_hfcontent"].ToString() == "")
            {
                strb.Append("<tr><td colspan=3 align=right><a href=YX_ShopVotere.aspx?proid=" + dr["YX_ProID"] + "&voteid=" + dr["YX_ID"] + ">回复</a></td></tr>");
            }
        }
        int yx_userid = Exsql.YX_Execint("select YX_UserID  from YX_userinfo where YX_user='" + SqlText(Request["uin"]) + "'");
        // The pager total is counted from YX_Vote directly, and Pager1 receives the start row,
        // that total and the page size 6.
        int maxnum = Exsql.YX_Execint("select count(*) from YX_Vote where YX_SellUser=" + yx_userid + "");
        strb.Append("<tr><td colspan=3>" + cms.Pager1(startnum, maxnum, 6) + "</td></tr>");
        strb.Insert(0, "<table width='100%' cellpadding='0' cellspacing='0'>");
        strb.Insert(strb.Length, "</table>");
        return strb.ToString();
    }
    /// <summary>
    /// Returns the owner's shop id and name as a two-element array; with no YX_Shop row both
    /// entries stay null, and null itself is returned only if reading throws.
    /// </summary>
    private string[] Hope_CollectionShopId()
    {
        string[] shopIdName = new string[2];
        int YX_shopuserid = Exsql.YX_Execint("select YX_UserID  from YX_userinfo where YX_user='" + SqlText(Request["uin"]) + "'");
        string sql = "select YX_ShopID,YX_ShopName from YX_Shop where YX_ShopUserID=" + YX_shopuserid + "";
        SqlDataReader dr = Exsql.Re_dr(sql);
        try
        {
            if (dr.Read())
            {
                shopIdName[0] = dr[0].ToString();
                shopIdName[1] = dr[1].ToString();
            }
            return shopIdName;
        }
        catch
        {

        }
        finally
        {
            dr.Close();
        }
        return null;
    }
    #endregion

    /// <summary>
    /// 显示广告内容
    /// </summary>
    /// <returns></returns>
    public string Hope_AD()
    {
        // Nothing is shown unless YX_ADdisplay is 1. YX_ADType 0 builds a banner from the shop
        // name and the Hope_ShopAd and Hope_ShopAd_B texts, 1 writes the stored banner HTML as it
        // is, and any other type gives an empty string.
        StringBuilder ADV = new StringBuilder();
        int YX_ADdisplay = 0;
        int YX_ADType = 0;
        YX_ADType=Exsql.YX_Execint("select YX_ADType from YX_Shop where YX_ShopUserID=(select YX_UserId from YX_userinfo where YX_User='" + SqlText(Request["uin"]) + "' )");
        YX_ADdisplay = Exsql.YX_Execint("select YX_ADdisplay from YX_Shop where YX_ShopUserID=(select YX_UserId from YX_userinfo where YX_User='" + SqlText(Request["uin"]) + "' )");
        if (YX_ADdisplay == 1)
        {
            switch (YX_ADType)
            {
                case 0:
                    ADV.Append("<DIV class=full id=shopBanner><TABLE id=shopHeadBG height=120 cellSpacing=0 cellPadding=0 width='100%'");
                    ADV.Append("align=center border=0>");
                    ADV.Append("<TBODY>");
                    ADV.Append("<TR >");
                    ADV.Append("<TD id=shopHeadBG1 width=240 height=118>&nbsp;</TD>");
                    ADV.Append("<TD id=shopHeadBG2 width=240>&nbsp;</TD>");
                    ADV.Append("<TD id=shopHeadBG3 width=240>&nbsp;</TD>");
                    ADV.Append("<TD id=shopHeadBG4>&nbsp;</TD></TR></TBODY></TABLE>");
                    ADV.Append("<DIV id=showHeadNote1>" + Hope_CollectionShopId()[1] + "</DIV>");
                    ADV.Append("<DIV id=showHeadNote2><SPAN ");
                    ADV.Append("id=showHeadNote4>" + Hope_ShopAd() + "</SPAN>&nbsp;&nbsp;&nbsp;<B ");
                    ADV.Append("id=showHeadNote3>" + Hope_ShopAd_B() + "</B></DIV></DIV>");
                    break;
                case 1:
                    string YX_BanerContent = Exsql.YX_GetObj("select YX_BanerContent from YX_Shop where YX_ShopUserID=(select YX_UserId from YX_userinfo where YX_User='" + SqlText(Request["uin"]) + "' )").ToString();
                    ADV.Append(YX_BanerContent);
                    break;
            }
     }
        return ADV.ToString();
    }
    public string dislbclass()
    {
        // Returns a script that highlights one shop menu item: a non-empty order value selects
        // Menu2, otherwise a non-empty tj selects Menu3, otherwise Menu1, so order wins when both
        // are given.
        string javajslbclass = "";
        string ordtype ="";
        string ordtype2 ="";
        if (Request["order"] !=null)
        {
            ordtype = Request["order"];
        }
        if(Request["tj"]!=null)
        {
            ordtype2=Request["tj"];
        }
        if (ordtype != "")
        {
            javajslbclass = "<script>document.getElementById('Menu2').className='shopHere';</script>";
        }
        else if (ordtype2 != "")
        {
            javajslbclass = "<script>document.getElementById('Menu3').className='shopHere';</script>";
        }
        else
        {
            javajslbclass = "<script>document.getElementById('Menu1').className='shopHere';</script>";
        }
        return javajslbclass;
    }
    private static string SqlText(string value)
    {
        // Doubles each single quote so the value can sit inside a single-quoted SQL literal, e.g.
        // a'b becomes a''b; null stays null.
        return value == null ? null : value.Replace("'", "''");
    }
}
