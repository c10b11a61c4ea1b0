/*
 * Renders the "ProClass2" product-class template through the same chain of article and CMS tag
 * passes as the help page. It also offers YX_ParentPath, which turns a class id into a
 * comma-separated list of class ids in its subtree using the YX_ProductClass parent-path column.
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
using RALTAFEN.Pages;
public partial class ProClass2 : System.Web.UI.Page
{
    /// <summary>
    /// The initializer runs when the page object is built, so it reads the current request's
    /// ClassID and is null when absent.
    /// </summary>
    public string ClassID = HttpContext.Current.Request.QueryString["ClassID"];
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        string temp = "";
        StringBuilder sb = new StringBuilder();
        ChangeHope_CMS cms = new ChangeHope_CMS();
        ArticleCMS acms = new ArticleCMS();
        temp = cms.GetMob("ProClass2", cms.TemplateID());
        temp = acms.GetUserTag(temp);
        temp = acms.ReplaceHtmlTag(temp);
        temp = cms.GetUserTag(temp);
        temp = cms.ReplaceHtmlTag(temp);
        temp = cms.GetStaticTag(temp);
        sb.Append(temp);
        sb.Replace("{$Hope_Skin$}", cms.SitSkinName());
        Response.Write(sb.ToString());
    }

    /// <summary>
    /// Reads the class's stored parent path and child count, then appends its own id to form its
    /// own path. For example, id 5 with parent path "0,2" gives "0,2,5". If it has children, every
    /// class whose path equals that path or starts with it plus a comma is listed, e.g. "7,9,11";
    /// the class itself is not included then. A leaf, or an unknown id whose child count stays 0,
    /// returns just the id.
    /// </summary>
    public string YX_ParentPath(int YX_ID)
    {
        string YX_ParentPath = "";
        string YX_ClassList = "";
        int YX_Child = 0;
        Exsql.Open();
        SqlDataReader sdr = Exsql.Re_dr("select YX_ParentPath,YX_Child from YX_ProductClass where YX_ID=" + YX_ID);
        if (sdr.Read())
        {
            YX_ParentPath = sdr["YX_ParentPath"].ToString() + "," + YX_ID;
            YX_Child = Convert.ToInt16(sdr["YX_Child"]);
        }
        sdr.Close();
        if (YX_Child != 0)
        {
            SqlDataReader sdr2 = Exsql.Re_dr("select YX_ID from YX_ProductClass where YX_ParentPath='" + YX_ParentPath + "' or YX_ParentPath like '" + YX_ParentPath + ",%'");
            while (sdr2.Read())
            {
                YX_ClassList = YX_ClassList + sdr2["YX_ID"] + ",";
            }
            if (YX_ClassList != "")
            {
                // Drops the trailing comma left by the loop; the list stays empty if no rows
                // matched despite a nonzero child count.
                int Lel = YX_ClassList.Length - 1;
                YX_ClassList = YX_ClassList.Substring(0, Lel);
            }
            sdr2.Close();
            Exsql.Close();
        }
        else
        {
            YX_ClassList = YX_ID.ToString();
            Exsql.Close();
        }
        return YX_ClassList;
    }
}
