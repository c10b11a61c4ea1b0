/*
 * Renders the public profile of the shop owner named by the uin request value. The "infouser"
 * template goes through the CMS tag passes, and placeholders are then filled with the owner's QQ,
 * real name, area, shop creation date, login count, time and IP, photo and shop content. The
 * helper methods each query by the cleaned account name on the shared Exsql connection, so they
 * run between the Open and Close in Page_Load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ChangeHope;
using System.Text;

public partial class infouser : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            // newstr cleans uin for the name lookup; the QQ query doubles quotes in the raw value
            // itself, and the display value is HTML-encoded.
            string username = ChangeHope_fc.newstr(Request["uin"]);
            Exsql.Open();
            string temp = "";
            StringBuilder sb = new StringBuilder();
            ChangeHope_CMS cms = new ChangeHope_CMS();
            temp = cms.GetMob("infouser", cms.TemplateID());
            temp = cms.GetUserTag(temp);
            temp = cms.ReplaceHtmlTag(temp);
            temp = cms.GetStaticTag(temp);
            temp = cms.ReplaceHtmlTag(temp);
            sb.Append(temp);
            sb.Replace("{$Hope_ShopQQ$}", cms.dis_userQQ(Exsql.YX_GetObj("select YX_UserQQ from YX_Userinfo where YX_User='" + (Request["uin"] + "").Replace("'", "''") + "'").ToString()));
            sb.Replace("{$Hope_Skin$}", cms.SitSkinName());
            sb.Replace("{$Hope_Tname$}", Server.HtmlEncode(ChangHope_ExcUser.User_column("YX_Userinfo", username, "YX_UserTname", "YX_User").ToString()));
            temp = cms.GetStaticTag(temp);
            sb.Replace("{$Hope_ShopUser$}", Server.HtmlEncode(Request["uin"]));
            sb.Replace("{$Hope_ShopArea$}", Hope_ShopArea());
            // The creation date is parsed and reformatted as yyyy-MM-dd; an empty value makes
            // Convert.ToDateTime throw.
            sb.Replace("{$Hope_ShopDate$}", Convert.ToDateTime(Hope_ShopInfo("YX_CreateShopTime")).ToString("yyyy-MM-dd"));
            sb.Replace("{$Hope_userLoginNum$}", Hope_UserInformation("yx_loginnum"));
            sb.Replace("{$Hope_userLoginTime$}", Hope_UserInformation("yx_logintime"));
            sb.Replace("{$Hope_userLoginIP$}", Hope_UserInformation("yx_LoginIP"));
            sb.Replace("{$Hope_userPhoto$}", Hope_UserInformation("photo"));
            sb.Replace("{$Hope_ShopContent$}", Hope_ShopContent());
            // A second skin replacement catches skin placeholders brought in by inserted values
            // such as shop content.
            sb.Replace("{$Hope_Skin$}", cms.SitSkinName());
            // Static tags are expanded again on the filled text, so tags inside inserted values
            // are handled too.
            temp = cms.GetStaticTag(sb.ToString());
            Response.Write(temp);
            Exsql.Close();
        }

    }
    string Hope_ShopContent()
    {
        string sqlname;
        sqlname = ChangeHope_fc.newstr(Request["uin"]);
        // Takes two lookups: the user id by account name, then the shop row by that id.
        // Convert.ToInt32 turns a null id into 0.
        int sqluserid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + sqlname + "'"));
        string sql = "select YX_ShopContent from YX_Shop where YX_ShopUserId=" + sqluserid + "";
        return Exsql.YX_GetObj(sql).ToString();
    }
    string Hope_ShopInfo(string zdname)
    {
        string sqlname;
        sqlname = ChangeHope_fc.newstr(Request["uin"]);
        int sqluserid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + sqlname + "'"));
        // zdname is placed into the select list, so callers pass a YX_Shop column name such as
        // YX_CreateShopTime.
        string shopinfo = Exsql.YX_GetObj("select " + zdname + " from YX_Shop where YX_ShopUserId=" + sqluserid + "").ToString();
        return shopinfo;
    }
    string Hope_ShopArea()
    {
        string sqlname;
        sqlname = ChangeHope_fc.newstr(Request["uin"]);
        // YX_Area holds comma-separated area ids. The first two are resolved to names joined by
        // "--": "3,17" gives "name of 3--name of 17". With fewer than two entries, indexing
        // throws.
        string areaid = Exsql.YX_GetObj("select YX_Area from YX_Userinfo where YX_User='" + sqlname + "'").ToString();
        string[] arylist = ChangeHope_fc.ret_Arry(areaid, ',');
        string Uarea = Exsql.YX_GetObj("select YX_areaname from YX_Area where YX_id=" + Convert.ToInt32(arylist[0])).ToString() + "--"
           + Exsql.YX_GetObj("select YX_areaname from YX_Area where YX_id=" + Convert.ToInt32(arylist[1])).ToString();
        return Uarea;
    }

    string Hope_UserInformation(string FieldName)
    {

        string sqlname;
        sqlname = ChangeHope_fc.newstr(Request["uin"]);
        // The field is queried once to test for DBNull and again to read it. A null photo falls
        // back to images/nopic.gif, and any other null field gets the fixed placeholder text.
        if (Exsql.YX_GetObj("select  " + FieldName + "  from yx_userinfo where yx_user='" + sqlname + "'") != DBNull.Value)
        {
            return Exsql.YX_GetObj("select  " + FieldName + "  from yx_userinfo where yx_user='" + sqlname + "'").ToString();
        }
        else
        {
            if (FieldName == "photo")
            {
                return "images/nopic.gif";
            }
            else
            {
                return "这家伙很懒什么都没有留下";
            }

        }
    }
}
