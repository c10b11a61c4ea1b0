/*
 * Serves the search page. It loads the SearchPage template for the current template id and runs
 * the user-tag, HTML-tag and static-tag steps in that order. It then replaces {$Hope_Skin$} with
 * the site skin name and writes the text to the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ChangeHope;
using System.Text;

public class SearchKey : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    { 
        string str ="" ;
        ChangeHope_CMS cms_obj=new ChangeHope_CMS();
        StringBuilder builder = new StringBuilder();
        str = cms_obj.GetMob("SearchPage", cms_obj.TemplateID());
        str = cms_obj.GetUserTag(str);
        str = cms_obj.ReplaceHtmlTag(str);
        str = cms_obj.GetStaticTag(str);
        builder.Append(str);
 
        builder.Replace("{$Hope_Skin$}", cms_obj.SitSkinName());
        Response.Write(builder.ToString());
    }
}
