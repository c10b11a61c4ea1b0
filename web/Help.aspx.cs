/*
 * Renders the "HelpCenter" template of the current template set, passing the text through article
 * tag expansion, then the general CMS user, HTML and static tag passes, and finally swapping in
 * the skin name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ChangeHope;
using System.Data.SqlClient;
using System.Text;
using RALTAFEN.Pages;
public partial class Help : System.Web.UI.Page
{
    YX_sql exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        string temp = "";
        StringBuilder sb = new StringBuilder();
        ChangeHope_CMS cms = new ChangeHope_CMS();
        ArticleCMS acms = new ArticleCMS();
        temp = cms.GetMob("HelpCenter", cms.TemplateID());
        // Each pass works on the previous pass's output, so article tags are expanded before the
        // general CMS passes see the text.
        temp = acms.GetUserTag(temp);
        temp = acms.ReplaceHtmlTag(temp);
        temp = cms.GetUserTag(temp);
        temp = cms.ReplaceHtmlTag(temp);
        temp = cms.GetStaticTag(temp);
        sb.Append(temp);
        sb.Replace("{$Hope_Skin$}", cms.SitSkinName());
        Response.Write(sb.ToString());
    }
}
