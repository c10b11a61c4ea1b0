/*
 * Guards a page for logged-in users and reads the user's name and numeric id back out of the
 * site's login cookie, whose name comes from ProductCMS.GetCookieName.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ChangeHope;
public partial class Check_user : System.Web.UI.UserControl
{
    string name = "";
    int userid;
    /// <summary>
    /// With no login cookie, Show_Msg points the visitor to the index page and Response.End stops
    /// the request, so the host page never renders for anonymous visitors.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()] == null)
        {
            ChangeHope_fc.Show_Msg("请先登录", "../index.html");
            Response.End();
        }
    }
    /// <summary>
    /// Reads the cookie again on every access and decodes CH_username with ProductCMS.Decrypt;
    /// without the cookie it returns the field's last value, which starts as an empty string.
    /// </summary>
    public string _username
    {
        get
        {
            if (Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()] != null)
            {
                name = RALTAFEN.ProductPages.ProductCMS.Decrypt(Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"]);
            }
            return name;
        }
    }

    /// <summary>
    /// Convert.ToInt32 turns a missing CH_userid value into 0 and throws FormatException for
    /// non-numeric text.
    /// </summary>
    public int user_id
    {
        get
        {
            if (Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()] != null)
            {
                userid = Convert.ToInt32(Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"]);
            }
            return userid;
        }
    }




}
