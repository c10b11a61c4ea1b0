/*
 * Renders the member area start page on first load. A visitor without the login cookie gets an
 * alert that sends them to the default page. Anyone else gets the stored "Managevip_index"
 * template for the current template ID, run through the custom, HTML and static tag replacements,
 * with the skin placeholder filled from the site skin name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using ChangeHope;
using RALTAFEN.ProductPages;
public partial class VipUser_Managevip_index : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {


        if (!this.Page.IsPostBack)
        {
            if (Request.Cookies[ProductCMS.GetCookieName()] == null)
            {
                Response.Write("<script>alert('请重新登陆！');location.href='../Default.aspx';</script>");
                // Response.End stops the request here, so the template below is never built for a
                // visitor without the cookie.
                Response.End();
            }
            string tstr = "";
            StringBuilder sbr = new StringBuilder();
            ChangeHope_CMS shophome = new ChangeHope_CMS();
            tstr = shophome.GetMob("Managevip_index", shophome.TemplateID());
            tstr = shophome.GetUserTag(tstr);  //替换自定义标签
            tstr = shophome.ReplaceHtmlTag(tstr);  //替换HTML标签
            tstr = shophome.GetStaticTag(tstr);  //替换静态标签
            tstr = shophome.GetStaticTag(tstr);  //替换静态标签
            sbr.Append(tstr);
            sbr.Replace("{$Hope_Skin$}", shophome.SitSkinName());
            tstr = shophome.ReplaceHtmlTag(tstr);  //替换HTML标签
            Response.Write(sbr.ToString());
        }
    }
}
