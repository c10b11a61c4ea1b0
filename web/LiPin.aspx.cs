/*
 * Builds the LiPin page from the current site template: GetMob loads it, GetUserTag,
 * ReplaceHtmlTag and GetStaticTag process it in that order, {$Hope_Skin$} becomes the skin name,
 * and the result is written straight to the response.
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

public class LiPin : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender,EventArgs e)
    {
        string str ="" ;
        StringBuilder builder = new StringBuilder();
        ChangeHope_CMS cms_obj=new ChangeHope_CMS();
        str = cms_obj.GetMob("LiPin", cms_obj.TemplateID());
        str = cms_obj.GetUserTag(str);
        str = cms_obj.ReplaceHtmlTag(str);
        str = cms_obj.GetStaticTag(str);
        builder.Append(str);
 
        builder.Replace("{$Hope_Skin$}", cms_obj.SitSkinName());

        Response.Write(builder.ToString());
    }

}
