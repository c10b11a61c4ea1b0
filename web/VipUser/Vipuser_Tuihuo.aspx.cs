/*
 * Lets a logged-in member submit identity verification details. Page_Load reads the user id from
 * the site cookie through user_id and stops with a login prompt when the cookie is missing. It
 * shows a message when shopkd returns 0, then fills sName with the stored name. Button1_Click
 * optionally uploads a card photo and writes the posted name, card type and photo file name to the
 * user's row, with YX_Authentication set to 2.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Vipuser_Vipuseryz : System.Web.UI.Page
{
    /// <summary>
    /// Backing field for user_id. It stays 0 when the cookie is absent, because the getter only
    /// assigns it when the cookie exists.
    /// </summary>
    private int userid;
     public int user_id //根据这个取得用户个人的登陆号, 这个部分,所有的用户中心页面通用
    {
        get
        {
            if (Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()] != null)
            {
                // Convert.ToInt32 turns a missing CH_userid value (null) into 0. A non-numeric
                // value throws instead.
                userid = Convert.ToInt32(Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"]);
            }
            return userid;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()] == null)
        {
            ChangeHope.ChangeHope_fc.Show_Msg("请先登录", "../index.html");
            // Ending the response here keeps the name lookup below from running with user id 0.
            Response.End();
        }
        if (ChangeHope.YX_Save.shopkd(user_id, 1) == 0)
        {
            ChangeHope.ChangeHope_fc.Show_Msg("你已经是认证店铺会员");
        }
        ChangeHope.YX_sql Exc_sql = new ChangeHope.YX_sql();
        string sqlstr;
        object sname;
        sqlstr = "select yx_usertname from yx_userinfo where yx_userid=" + user_id + "";
        sname = Exc_sql.YX_GetObj(sqlstr);


        sName.Text = sname.ToString();
        Exc_sql.Close();

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        ChangeHope.YX_sql Exc_sql = new ChangeHope.YX_sql();
        string filename = "";
        if (photo.FileName != null && photo.FileName != "")
        {
            UploadFilePic up = new UploadFilePic();
            up._dirUrl = "\\YX_UpFile\\Usercard\\";
            up._weburl = "YX_UpFile/Usercard/";
            up._PicType = "jpeg|jpg|bmp|gif";
            up.FileLength = 300;
            up.UploadPic(photo);

            // filename stays "" when no file was chosen, so the update below then stores an empty
            // yx_sfzpic.
            filename = up._NewFileName;

        }

         string strexesql;

        strexesql = "update yx_userinfo set yx_userTname='"+ChangeHope.ChangeHope_fc.newstr(Request["sName"].ToString())+"',YX_user_icd='"+ChangeHope.ChangeHope_fc.newstr(Request["cIdentitycardType"].ToString())+"',yx_sfzpic='"+ ChangeHope.ChangeHope_fc.newstr(filename) + "',YX_Authentication=2 where yx_userid="+ user_id +"";
        
        
        try
        {
            Exc_sql.YX_ExecSql(strexesql);

            // The panels swap only when YX_ExecSql returns without throwing. On failure Panel1
            // stays visible with an error line written above the page.
            Panel1.Visible = false;
            Panel2.Visible = true;

        }
        catch (System.Exception)
        {
            Response.Write("用户认证信息时出错！<br>");
        }
        Exc_sql.Close();
    }
}
