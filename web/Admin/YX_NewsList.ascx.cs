/*
 * Builds the HTML for a news-category drop-down from YX_NewsClass, ordered by YX_RootID then
 * YX_OrderID, headed by a value-0 option for making a top-level class. SelectID marks the
 * preselected category, and NOSet equal to 1 disables the list. Set both before calling ss(),
 * which opens and closes its own connection on each call.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Admin_YX_NewsList : System.Web.UI.UserControl
{
    private int YX_ID;
    private int YX_Sel;
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
    public int  SelectID
    {
        set
        {
            YX_ID = value;
        }
    }
    public int NOSet
    {
        get
        {
            return YX_Sel;
        }
        set
        {
            YX_Sel = value;
        }
    }

    public string ss()
    {
        ChangeHope.YX_sql CMS_FUNC = new ChangeHope.YX_sql();
        CMS_FUNC.Open();
        string s_str="select * from YX_NewsClass order by YX_RootID,YX_OrderID ";
        SqlCommand mycommand=new SqlCommand(s_str,CMS_FUNC.con);
        SqlDataReader mydatareader=mycommand.ExecuteReader();
        string s1;
        if (YX_Sel == 1)
        {
            s1 = "<select id=classroot name=classroot runat=server disabled ><option value=0>&nbsp;&nbsp;作为一级分类&nbsp;&nbsp;</option>";
        }
        else
        {
            s1 = "<select id=classroot name=classroot runat=server ><option value=0>&nbsp;&nbsp;作为一级分类&nbsp;&nbsp;</option>";
        }
        while (mydatareader.Read())
        {
            string s2 = null;
            // Convert.ToInt16 throws OverflowException for an id above 32767.
            if (YX_ID == Convert.ToInt16(mydatareader["YX_ID"]))
            {
                s1 = s1 + "<option value=" + mydatareader["YX_ID"] + " selected=selected>";
            }
            else
            {
                s1 = s1 + "<option value=" + mydatareader["YX_ID"] + ">";
            }
            // Root rows get a single &nbsp; before the name. Child rows get two &nbsp; per
            // YX_DePath level plus ├, so depth 3 gives six &nbsp; then ├Name. s2 is declared
            // inside the loop, so padding starts fresh for each row.
            if (Convert.ToInt16(mydatareader["YX_ParentID"]) == 0)
            {
                s1 = s1 + "&nbsp;" + mydatareader["YX_ClassName"].ToString();
            }
            else
            {
                for (int i = Convert.ToInt16(mydatareader["YX_DePath"]),j=0; j < i; j++)
                {
                    s2 = s2 + "&nbsp;&nbsp;";
                }
                s1 = s1 + s2 + "├" + mydatareader["YX_ClassName"].ToString();
            }
            s1 += "</option>";
        }
        mydatareader.Close();
        CMS_FUNC.Close();
        s1 += "</select>";
        return s1;
    }

}
