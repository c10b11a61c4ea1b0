/*
 * Builds the HTML for a news-category drop-down and returns it as a string. A hosting page sets
 * SelectID and NOSet, then calls ss. ss reads every row of YX_NewsClass, ordered by root ID and
 * then order ID, and emits one option per row. It marks the row whose ID equals SelectID as
 * selected and indents child rows by their depth, so the list reads as a tree.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_NewsClass : System.Web.UI.UserControl
{
    /// <summary>
    /// Written only through SelectID; ss compares it with each row's YX_ID to choose which option
    /// carries selected=selected.
    /// </summary>
    private int YX_ID;
    /// <summary>
    /// Read by ss: the value 1 renders the select disabled, and any other value leaves it enabled.
    /// </summary>
    private int YX_Sel;
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    public int SelectID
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
        ChangeHope.YX_sql mysql = new ChangeHope.YX_sql();
        mysql.Open();
        string sql = "select * from YX_NewsClass order by YX_RootID,YX_OrderID ";
        System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand(sql, mysql.con);
        System.Data.SqlClient.SqlDataReader dr = Cmd.ExecuteReader();
        string str = "";
        // Both variants start with a fixed option of value 0, placed ahead of all database rows.
        if (YX_Sel == 1)
            str = "<select id=classroot name=classroot runat=server disabled ><option value=0>&nbsp;&nbsp;所有新闻&nbsp;&nbsp;</option>";
        else
            str = "<select id=classroot name=classroot runat=server ><option value=0>&nbsp;&nbsp;所有新闻&nbsp;&nbsp;</option>";
        while (dr.Read())
        {
            // Starts as null; string concatenation treats null as empty, so a child row with depth
            // 0 gets just the branch glyph.
            string indent = null;
            // Convert.ToInt16 throws OverflowException for IDs above 32767, so every row's ID must
            // fit in a 16-bit integer.
            if (YX_ID == Convert.ToInt16(dr["YX_ID"]))
                str += "<option value=" + dr["YX_ID"] + " selected=selected>";
            else
                str += "<option value=" + dr["YX_ID"] + ">";

            // A top-level row (parent 0) gets one non-breaking space. A child row gets two
            // non-breaking spaces per YX_DePath level plus '├'; for example, depth 2 gives four
            // spaces and then the glyph.
            if (Convert.ToInt16(dr["YX_ParentID"]) == 0)
            {
                str += "&nbsp;" + dr["YX_ClassName"].ToString();
            }
            else
            {
                int num = Convert.ToInt16(dr["YX_DePath"]);

                for (int i = 0; i < num; i++)
                {
                    indent += "&nbsp;&nbsp;";
                }
                str = str + indent + "├" + dr["YX_ClassName"].ToString();

            }
            str += "</option>";
        }
        // The reader is closed before the connection, and the closing tag is appended only after
        // all rows are read.
        dr.Close();
        mysql.Close();
        str += "</select>";
        return str;
    }
}
