/*
 * Renders a news-class page. The ClassId query value looks up the class name in YX_NewsClass, and
 * the "Show_ModeNews" template is rendered with cms._ClassID set to that id. The bracketed name
 * then replaces {$News_UrlName$}.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ChangeHope;
using System.Text;
using System.Data.SqlClient;
using System.Web.SessionState;

public partial class Show_ModeNews : System.Web.UI.Page
{
    YX_sql Exc_sql = new YX_sql();
    /// <summary>
    /// Read when the page object is constructed; the same value feeds both the name query and
    /// _ClassID.
    /// </summary>
    public string YX_ID = HttpContext.Current.Request["ClassId"];
    public string classname = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        ChangeHope_fc.Check_num(YX_ID);
        Exc_sql.Open();
        string sql = "select YX_ClassName from YX_NewsClass where YX_ID=" + YX_ID;
        SqlDataReader sdr = Exc_sql.Re_dr(sql);
        if (sdr.Read())
        {
            // Wraps the name in full-width brackets; with no matching row classname stays empty
            // and the placeholder becomes blank.
            classname = "【" + sdr[0].ToString() + "】";
        }
        sdr.Close();
        Exc_sql.Close();
        if (!IsPostBack)
        {


            string temp = "";
            ChangeHope_CMS cms = new ChangeHope_CMS();
            StringBuilder sb = new StringBuilder();
            // Set before the template passes run. Convert.ToInt16 throws for ids outside the Int16
            // range.
            cms._ClassID = Convert.ToInt16(YX_ID);
            temp = cms.GetMob("Show_ModeNews", cms.TemplateID());
            temp = cms.GetUserTag(temp);
            temp = cms.ReplaceHtmlTag(temp);
            temp = cms.GetStaticTag(temp);
            temp = temp.Replace("{$News_UrlName$}", classname);
            sb.Append(temp);
            sb.Replace("{$Hope_Skin$}", cms.SitSkinName());
            Response.Write(sb.ToString());
        }
    }



}
