/*
 * Builds the HTML for a drop-down of top-level entries (YX_parentid=0) from YX_prosx that belong
 * to the class given by Classid. A hosting page sets Classid, SelectID and NOSet before calling
 * ss. Each row becomes one option showing a space and then YX_name. NOSet equal to 1 renders the
 * list disabled, and a fixed option of value 0 always comes first.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_prosx_list : System.Web.UI.UserControl
{
    /// <summary>
    /// Written only through SelectID; compared with each row's YX_ID to choose the selected option.
    /// </summary>
    private int YX_ID;
    private int YX_Sel;
    /// <summary>
    /// Defaults to 0 when Classid is never set, so the query then matches class 0.
    /// </summary>
    private int C_id;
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

    public int Classid
    {
        get
        {
            return C_id;
        }
        set
        {
            C_id = value;
        }
    }

    public string ss()
    {
        ChangeHope.YX_sql mysql = new ChangeHope.YX_sql();

        mysql.Open();
        // Only parent rows are read; there is no ordering, so options follow the order the
        // database returns.
        string sql = "select * from YX_prosx where yx_Classid=" + C_id + " and YX_parentid=0";

        System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand(sql, mysql.con);
        System.Data.SqlClient.SqlDataReader dr = Cmd.ExecuteReader();
        string str = "";
        if (YX_Sel == 1)
            str = "<select id=classroot name=classroot runat=server disabled ><option value=0>&nbsp;&nbsp;作为参数名称&nbsp;&nbsp;</option>";
        else
            str = "<select id=classroot name=classroot runat=server ><option value=0>&nbsp;&nbsp;作为参数名称&nbsp;&nbsp;</option>";
        while (dr.Read())
        {
            // Convert.ToInt16 throws OverflowException for IDs above 32767.
            if (YX_ID == Convert.ToInt16(dr["YX_ID"]))
                str = str + "<option value=" + dr["YX_ID"] + " selected=selected>";
            else
                str = str + "<option value=" + dr["YX_ID"] + ">";

            str = str + "&nbsp;" + dr["YX_name"].ToString();
            str += "</option>";
        }
        dr.Close();
        mysql.Close();
        str += "</select>";
        return str;
    }
}
