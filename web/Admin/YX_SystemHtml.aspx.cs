using System;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Web.Mail;
using ChangeHope;

public partial class YX_SystemHtml : System.Web.UI.Page
{
    protected Admin_YX_CheckLogin chk1;
    ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();
    /// <summary>
    /// Rebuilds index.html in the site root on every load of this page; the message tells the admin
    /// whether it worked: an exception (other than the page ending after the message) is reported as failure.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        try
        {
            Exsql.Open();
            string ShowHtml = "";
            StringBuilder ShowHtml1 = new StringBuilder();

            ChangeHope.ChangeHope_CMS clshtml = new ChangeHope.ChangeHope_CMS();
            RALTAFEN.Pages.ArticleCMS clsart = new RALTAFEN.Pages.ArticleCMS();
            
            ShowHtml = clshtml.GetMob("Default", clshtml.TemplateID());
            // The tag passes run in this fixed order, with ReplaceHtmlTag after each, so tags
            // produced by one pass are still replaced by a later one.
            ShowHtml = clsart.GetUserTag(ShowHtml);
            ShowHtml = clsart.ReplaceHtmlTag(ShowHtml);
            ShowHtml = clshtml.GetUserTag(ShowHtml);
            ShowHtml = clshtml.ReplaceHtmlTag(ShowHtml);
            ShowHtml = clshtml.GetStaticTag(ShowHtml);
            ShowHtml = clshtml.ReplaceHtmlTag(ShowHtml);
            ShowHtml1.Append(ShowHtml);
            // The skin placeholder is filled last, after every tag pass.
            ShowHtml1.Replace("{$Hope_Skin$}", clshtml.SitSkinName());
            // The target is one folder above this page, so the home page always overwrites the
            // root index.html.
            string strFilePath = Server.MapPath("../") + "\\index.html";
            clshtml.SetHtml(ShowHtml1, strFilePath);
            Exsql.Close();
            ChangeHope_fc.Show_Msg("生成静态首页成功");
        }
        catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
        {
            ChangeHope_fc.Show_Msg("生成静态首页失败");
        }
    }
}
