/*
 * Manages a two-level list of product parameters for one product class. Rows with YX_ParentID 0
 * are parameter names, and rows whose YX_ParentID equals a name's YX_ID are its values. The class
 * is read from YX_MID into a field. With no class, Panel1 offers a class choice and Button1
 * redirects with the chosen one; otherwise Panel2 shows the list and the add form. Show_List
 * builds the table and Show_Row adds edit and delete links per row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ChangeHope;

/// <summary>
/// 商品参数（YX_prosx）：YX_MID 为商品分类编号。列出该分类的参数名称（YX_ParentID 为 0）及其下的参数值，
/// 各有修改（YX_editprosx.aspx）和删除，下方添加参数名称或参数值；没有 YX_MID 时先选分类。
/// </summary>
public partial class Admin_YX_Product_YX_prosx : System.Web.UI.Page
{
    /// <summary>
    /// This is read when the page object is created, so every handler sees the same class. A
    /// missing YX_MID becomes 0, which selects the class-choice panel, and values above 32767
    /// throw.
    /// </summary>
    private int YX_MID = Convert.ToInt16(HttpContext.Current.Request.QueryString["YX_MID"]);
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.Page.Title = Application["http"].ToString();
            if (Request.QueryString["Stat"] == "Del")
            {
                //删除参数名称时连同其下的参数值
                new YX_sql().YX_ExecSql("delete from YX_prosx where YX_ID=@id or YX_ParentID=@id", new SqlParameter("@id", Convert.ToInt16(Request.QueryString["YX_id"])));
                ChangeHope_fc.Show_Msg("操作成功！", "YX_prosx.aspx?YX_FS=admin&YX_MID=" + YX_MID);
            }
            Panel1.Visible = YX_MID == 0;
            Panel2.Visible = YX_MID != 0;
        }
        // This is assigned outside the IsPostBack check so that prosx1 also receives the class on
        // postbacks.
        prosx1.Classid = YX_MID;
    }

    //选定分类后列出它的参数
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("YX_prosx.aspx?YX_FS=admin&YX_MID=" + Convert.ToInt16(Request.Form["classroot"]));
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        // The new row's YX_ParentID is the posted classroot value. Show_List shows the row as a
        // name when that value is 0, and under the name whose YX_ID it equals otherwise.
        new YX_sql().YX_ExecSql("insert into YX_prosx (YX_ClassID,YX_ParentID,YX_Name) values (@classid,@parentid,@name)",
            new SqlParameter("@classid", YX_MID), new SqlParameter("@parentid", Convert.ToInt16(Request.Form["classroot"])), new SqlParameter("@name", TextBox1.Text));
        ChangeHope_fc.Show_Msg("操作成功！", "YX_prosx.aspx?YX_FS=admin&YX_MID=" + YX_MID);
    }

    //参数名称及其下的参数值
    public string Show_List()
    {
        // All rows of the class are loaded once in YX_ID order and grouped in memory with
        // DataTable.Select. For example, rows 5 'Color' (parent 0), 6 'Red' (parent 5) and 7
        // 'Size' (parent 0) render as Color, ├Red, Size. A row whose parent is itself a value is
        // not rendered.
        DataTable dt = new ChangHope_DB().Db_ds("select * from YX_prosx where YX_ClassID=@classid order by YX_ID", "YX_prosx", new SqlParameter("@classid", YX_MID)).Tables[0];
        StringBuilder str = new StringBuilder("<table>");
        foreach (DataRow name in dt.Select("YX_ParentID=0"))
        {
            // Stored names are HTML-encoded before being wrapped in bold, so text saved with tags
            // shows literally.
            str.Append(Show_Row(name, "<b>" + HttpUtility.HtmlEncode(name["YX_Name"].ToString()) + "</b>"));
            foreach (DataRow value in dt.Select("YX_ParentID=" + name["YX_ID"]))
            {
                str.Append(Show_Row(value, "&nbsp;&nbsp;├" + HttpUtility.HtmlEncode(value["YX_Name"].ToString())));
            }
        }
        str.Append("</table>");
        return str.ToString();
    }

    private string Show_Row(DataRow dr, string name)
    {
        // Both links carry YX_MID, so the list comes back to the same class after an edit or a
        // delete.
        return "<tr><td>" + name + "</td><td><a href='YX_editprosx.aspx?YX_id=" + dr["YX_ID"] + "&YX_Mid=" + YX_MID + "'>修改</a> "
            + "<a href='YX_prosx.aspx?Stat=Del&YX_MID=" + YX_MID + "&YX_id=" + dr["YX_ID"] + "' onclick=\"return confirm('确定要删除吗？')\">删除</a></td></tr>";
    }
}
