/*
 * Builds the admin side menu as an HTML string and exposes it through MenList. Page_Load fills the
 * menu from stored procedure GetMentList for the current template, sets the title from the
 * application value "http", then redirects to index.aspx when ChangeHope_fc.Exec_check() returns
 * true. Each returned channel becomes a collapsible header row plus a block of management links,
 * whose ChannelID comes from the row's first column.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ChangeHope;

public partial class Admin_Default : System.Web.UI.Page
{
    /// <summary>
    /// Holds the finished menu rows; GetMenList replaces this value rather than appending to it.
    /// </summary>
    public string MenList = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // The menu query runs before the Exec_check redirect, so it also runs on requests that end
        // up redirected.
        GetMenList(ref MenList);
        // Application["http"] must already be set, or ToString throws NullReferenceException.
        Page.Title = Application["http"].ToString();
        if (ChangeHope_fc.Exec_check() == true)
        {
            Response.Redirect("index.aspx");
        }
    }
    /// <summary>
    /// 获得菜单列表
    /// </summary>
    public void GetMenList(ref string MenList)
    {
        string s_str1 = "";
        ChangeHope.YX_sql CMS_FUNC = new ChangeHope.YX_sql();
        ChangeHope_CMS CMS_DATA = new ChangeHope_CMS();
        CMS_FUNC.Open();
        // Array elements are assigned in place, which requires the parameter type to be a value
        // type; the single Int input @TempID carries CMS_DATA.TemplateID().
        YX_sql.YX_ProceducreParameter[] YX_P = new YX_sql.YX_ProceducreParameter[1];
        YX_P[0].L_dbtPType = System.Data.SqlDbType.Int;
        YX_P[0].L_iPSize = 4;
        YX_P[0].L_obPValue = CMS_DATA.TemplateID();
        YX_P[0].L_pdDirection = System.Data.ParameterDirection.Input;
        YX_P[0].L_strPName = "@TempID";
        DataSet ds = CMS_FUNC.YX_PROCEDURE_DataSet("GetMentList", YX_P);
        DataTable dt = ds.Tables[0];
        // Rows are used in the order the procedure returns them; an empty table leaves MenList
        // empty.
        for (int i = 0; i <= dt.Rows.Count - 1; i++)
        {
            DataRow Tr = dt.Rows[i];
            // Channel mode 1 gets the article link set: categories, articles, channel edit,
            // template, module, custom tags and page generation. Every other mode gets only
            // template links (under product/), module links and custom-tag links.
            if (Convert.ToInt32(Tr["yx_Channelmode"]) == 1)
            {
                // The header's onclick toggles the block whose id is "g_1" followed by i+2, and
                // the block below uses the same id: i = 0 gives g_12 and i = 10 gives g_112, so
                // each channel has its own id.
                s_str1 += "<tr><td onmouseover=\"over(this)\" onmouseout=\"out(this)\" onclick=\"collapse('g_1" + (i + 2) + "')\" >";
                s_str1+="<table align=center width=139 height=36 cellpadding=\"0\" cellspacing=\"0\"><tr><td background=\"images/CMS.jpg\" height=36 valign=middel style='color:#FFFFFF'><b>" + Tr["YX_ChannelName"].ToString() + "</b></td></tr></table></td></tr>";
                s_str1 += "<tr><td id=\"g_1" + (i + 2) + "\"><div>";
                s_str1 += "<p><img src=\"images/dot.gif\" /> 文章分类" + "<a href=\"channel/add.aspx?action=add&ChannelID=" + Tr[0].ToString() + "\" target=\"mainFrame\">添加</a>";
                s_str1 += "<a href=\"channel/add.aspx?ChannelID=" + Tr[0].ToString() + "\" target=\"mainFrame\">管理</a></p><br>";
                s_str1 += "<p><img src=\"images/dot.gif\" />";
                s_str1 += " 文章管理<a href=\"channel/YX_News.aspx?ChannelID=" + Tr[0].ToString() + "\" target=\"mainFrame\">添加</a>";
                s_str1 += "<a href=\"channel/YX_News.aspx?YX_FS=Admin&ChannelID=" + Tr[0].ToString() + "\" target=\"mainFrame\">管理</a></p><br>";
                s_str1 += "<p><img src=\"images/dot.gif\" /> ";
                s_str1 += Tr["YX_ChannelName"].ToString();
                s_str1 += "<a href=\"channel/YX_EditChannel.aspx?YX_ID=" + Tr[0].ToString() + "\" target=\"mainFrame\">管理</a></p><br>";
                s_str1 += "<p><img src=\"images/dot.gif\" /> ";
                s_str1 += "模版管理";
                s_str1 += "<a href=\"channel/YX_Admin_SitModel.aspx?ChannelID=" + Tr[0].ToString() + "\" target=\"mainFrame\">管理</a></p><br>";
                s_str1 += "<p><img src=\"images/dot.gif\" /> ";
                s_str1 += "模块管理";
                s_str1 += "<a href=\"YX_SitModel/YX_Module.aspx?ChannelID=" + Tr[0].ToString() + "\" target=\"mainFrame\">管理</a></p><br>";
                s_str1 += "<p><img src=\"images/dot.gif\" /> ";
                s_str1 += "自定义标签管理";
                s_str1 += "<a href=\"YX_SitModel/YX_Amin_CMS.aspx?YX_FS=Admin&ChannelID=" + Tr[0].ToString() + "\" target=\"mainFrame\">管理</a></p><br>";
                s_str1 += "<img src='images/dot.gif' /><a href='YX_GetNewsHtml.aspx?ChannelID=" + Tr[0].ToString() + "' target='mainFrame'> 生成内容页</a> <a href='YX_GetNewsHtml.aspx?ChannelID=" + Tr[0].ToString() + "&actionstring=all' target='mainFrame'> 全部生成</a></p><br></p><br>";
                s_str1 += "</p><br></div></td></tr>";
            }
            else
            {
                s_str1 += "<tr><td onmouseover=\"over(this)\" onmouseout=\"out(this)\" onclick=\"collapse('g_1" + (i + 2) + "')\" >";
                s_str1+="<table align=center width=139 height=36 cellpadding=\"0\" cellspacing=\"0\"><tr><td background=\"images/CMS.jpg\" height=36 valign=middel style='color:#FFFFFF'><b>" + Tr["YX_ChannelName"].ToString() + "</b></td></tr></table></td></tr>";
                s_str1 += "<tr><td id=\"g_1" + (i + 2) + "\"><div>";
                s_str1 += "<p><img src=\"images/dot.gif\" /> ";
                s_str1 += "模版管理";
                s_str1 += "<a href=\"product/YX_Admin_SitModel.aspx?ChannelID=" + Tr[0].ToString() + "\" target=\"mainFrame\">管理</a></p><br>";
                s_str1 += "<p><img src=\"images/dot.gif\" /> ";
                s_str1 += "模块管理";
                s_str1 += "<a href=\"YX_SitModel/YX_Module.aspx?ChannelID=" + Tr[0].ToString() + "\" target=\"mainFrame\">管理</a></p><br>";
                s_str1 += "<p><img src=\"images/dot.gif\" /> ";
                s_str1 += "自定义标签管理";
                s_str1 += "<a href=\"YX_SitModel/YX_Amin_CMS.aspx?YX_FS=Admin&ChannelID=" + Tr[0].ToString() + "\" target=\"mainFrame\">管理</a></p><br>";
                s_str1 += "</p><br></div></td></tr>";
            }
            s_str1 += "</p><br></div></td></tr>";
        }
        MenList = s_str1;

    }
}
