/*
 * Builds the HTML for a product-category list from YX_productClass, ordered by YX_RootID then
 * YX_OrderID, that can preselect several categories. SelectID takes a comma-separated id list,
 * NOSet equal to 1 disables the control, and selectmore chooses its shape. ss() reads all three
 * and opens and closes its own connection on each call.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Admin_pinpaiClass_list : System.Web.UI.UserControl
{
    private string YX_ID="";
    private int YX_Sel;
    private int YX_selectmore;
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    public string  SelectID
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
    public int selectmore
    {
        get { return YX_selectmore; }
        set { YX_selectmore = value; }
    }
    public string ss()
    {
        ChangeHope.YX_sql CMS_FUNC = new ChangeHope.YX_sql();
        CMS_FUNC.Open();
        string s_str = "select * from YX_productClass order by YX_RootID,YX_OrderID ";
        SqlCommand mycommand = new SqlCommand(s_str, CMS_FUNC.con);
        SqlDataReader mydatareader = mycommand.ExecuteReader();
        string s1;
        // selectmore equal to 1 gives a single drop-down; any other value, including the default
        // 0, gives an eight-row multiple list 300px wide. This list has no value-0 top-level
        // option.
        if (YX_selectmore == 1)
        {
            if (YX_Sel == 1)
            {
                s1 = "<select id=classroot name=classroot runat=server disabled >";
            }
            else
            {
                s1 = "<select id=classroot name=classroot runat=server >";
            }
        }
        else
        {
            if (YX_Sel == 1)
            {
                s1 = "<select size=8 style='width:300px' multiple id=classroot name=classroot runat=server disabled >";
            }
            else
            {
                s1 = "<select size=8 style='width:300px' multiple id=classroot name=classroot runat=server >";
            }
        }
        while (mydatareader.Read())
        {
            string s2 = null;
            // Each piece of SelectID is parsed with Convert.ToInt32. With "3,7", options 3 and 7
            // get selected=selected; an empty piece, as in "3,", throws FormatException.
            string[] YX_Temp = YX_ID.Split(',');
            s1 = s1 + "<option value=" + mydatareader["YX_ID"];
            if (YX_ID != "")
            {
                foreach (string s in YX_Temp)
                {
                    if (Convert.ToInt32(s) == Convert.ToInt32(mydatareader["YX_ID"]))
                    {
                        s1 = s1 + "  selected=selected ";
                        break;
                    }
                }
            }
            s1 = s1 + " >";
            // Roots get one &nbsp; before the name; children get two &nbsp; per YX_DePath level
            // plus ├.
            if (Convert.ToInt16(mydatareader["YX_ParentID"]) == 0)
            {
                s1 = s1 + "&nbsp;" + mydatareader["YX_ClassName"].ToString();
            }
            else
            {
                for (int i = Convert.ToInt16(mydatareader["YX_DePath"]), j = 0; j < i; j++)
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
