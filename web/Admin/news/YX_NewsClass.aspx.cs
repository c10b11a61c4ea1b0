/*
 * Creates a news category. Button1_Click reads the parent from the posted classroot, the name and
 * keywords from text boxes, the text from the posted content1 field, and the page type from
 * CheckBox1. It then passes them to Add_NewsClass, but only when check_name finds the name unused.
 * Str_Class renders one category name for display.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ChangeHope;
using System.Data.SqlClient;

public partial class Admin_news_YX_NewsClass : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        ChangeHopeNews_List newsList = new ChangeHopeNews_List();

        // The parent id is 0 when classroot is absent or set to its value-0 option, because
        // Convert.ToInt16 returns 0 for null.
        int classroot = Convert.ToInt16(Request.Form["classroot"]);
        string classname = ClassName.Text;
        string Keyswords = Keys_Words.Text;
        string classtxt = Request.Form["content1"];
        int pagetype = 0;
        if (CheckBox1.Checked)
        {
            pagetype = 1;
        }

        // Unlike the edit page, this check counts every category, because a new one has no id yet
        // to exclude.
        if (check_name(classname))
        {

            newsList.Add_NewsClass(classroot, classname, Keyswords, classtxt, pagetype);
            ChangeHope.ChangeHope_fc.Show_Msg("操作成功","YX_NewsClass.aspx");
          
        }
        else
        {
            Response.Write("<script>alert('该分类名称已经存在！返回请从新填写！');history.back()</script>");
            Response.End();
        }

    }
    /// <summary>
    /// Renders one category name with the same indent rule as the dropdowns. An unknown id gives
    /// "". The reader and connection are closed before it returns.
    /// </summary>
    public string Str_Class(int YX_ID)
    {
        YX_sql sqlcon = new YX_sql();
        sqlcon.Open();
        string sqlstr = "select * from YX_NewsClass where YX_ID=" + YX_ID;
        SqlDataReader sqlread = sqlcon.Re_dr(sqlstr);
        string list = "";
        string tem = "";
        if (sqlread.Read())
        {
            if (Convert.ToInt16(sqlread["YX_ParentID"]) == 0)
            {
                list = list + "&nbsp;" + sqlread["YX_ClassName"].ToString();
            }
            else
            {
                // For example, a category at depth 3 is rendered as six non-breaking spaces, then
                // ├, then its name.
                int num = Convert.ToInt16(sqlread["YX_DePath"]);
                for (int i = 0; i < num; i++)
                {
                    tem = tem + "&nbsp;&nbsp;";
                }
                list = list + tem + "├" + sqlread["YX_ClassName"].ToString();
            }
            sqlread.Close();
            sqlcon.Close();
            return list;
        }
        sqlread.Close();
        sqlcon.Close();
        return list;
    }
    /// <summary>
    /// Returns true only when no category has this name, and a null name is compared as "". Any
    /// error is written to the page and returns false, which blocks the insert.
    /// </summary>
    public bool check_name(string classname)
    {
        YX_sql conn = new YX_sql();
        conn.Open();
        try
        {
            string sqlstr = "select count(*) from YX_NewsClass where YX_ClassName=@YX_ClassName";
            SqlCommand sqlcomd = new SqlCommand(sqlstr, conn.con);
            sqlcomd.Parameters.AddWithValue("@YX_ClassName", classname ?? "");
            int cnt = 0;
            cnt = Convert.ToInt16(sqlcomd.ExecuteScalar());
            if (cnt == 0) return true; else return false;
        }
        catch (Exception ee)
        {
            Response.Write(ee.Message);
            return false;
        }
        finally
        {
            conn.Close();
        }
    }
}
