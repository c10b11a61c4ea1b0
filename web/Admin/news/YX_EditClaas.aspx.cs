/*
 * Edits one existing news category, chosen by the YX_MID query value. On the first load, Page_Load
 * checks that the id is numeric and reads the category row into the form. It also keeps the row's
 * parent id in YX_ParentID, which ss reads to mark the current parent in a disabled dropdown.
 * Button1_Click uses check_name to confirm that no other category already has the new name, then
 * updates the name, keywords, text and page type. It never changes the parent.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ChangeHope;
using System.Data.SqlClient;

public partial class Admin_news_YX_EditClaas : System.Web.UI.Page
{
    string  url = HttpContext.Current.Request.UrlReferrer + "";
    int YX_ParentID;
    public void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string YXID;

            // YX_MID must be present, because ToString on a missing value throws before the
            // numeric check runs.
            YXID = Request.QueryString["YX_MID"].ToString();

            if (ChangeHope.ChangeHope_fc.RteNum(YXID) != true)
            {
                // Server.Transfer ends the current request, so a non-numeric id never reaches the
                // query below.
                Server.Transfer("../../erro.html",false);
            }
            this.Page.Title = Application["http"].ToString() + "";

          
            ChangHope_DB ChDb = new ChangHope_DB();
            // Convert.ToInt16 throws OverflowException for ids above 32767. The same conversion is
            // used for YX_MID throughout this page.
            string sqlstr = "select * from YX_NewsClass where YX_ID=" + Convert.ToInt16(YXID);
            DataSet MyDs = ChDb.Db_ds(sqlstr, "temclass");
            // This assumes the id exists. With no matching row, Rows[0] throws. YX_ParentID is set
            // only on the first load, so ss sees it only during this request.
            YX_ParentID = Convert.ToInt16(MyDs.Tables["temclass"].Rows[0]["YX_ParentID"]);
            ClassName.Text = MyDs.Tables["temclass"].Rows[0]["YX_ClassName"].ToString();
            content1.Value = MyDs.Tables["temclass"].Rows[0]["YX_ClassTxt"].ToString();
            Keys_Words.Text = MyDs.Tables["temclass"].Rows[0]["YX_KeysWord"].ToString();
            // Only a page type of exactly 1 ticks the box, and any other stored value clears it.
            // Button1_Click writes back 1 or 0 to match.
            if (Convert.ToInt32(MyDs.Tables["temclass"].Rows[0]["YX_PageType"]) == 1)
            {
                CheckBox1.Checked = true;

            }
            else
            {
                CheckBox1.Checked = false;
            }
            // DataBind evaluates the page's data-binding expressions now, after YX_ParentID and
            // the fields have been filled.
            this.Page.DataBind();

        }


    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string YX_ID = Request.QueryString["YX_MID"].ToString();
        int pagetype = 0;
        ChangHope_DB cc = new ChangHope_DB();
        YX_sql conn = new YX_sql();

        conn.Open();
        if (CheckBox1.Checked)
        {
            pagetype = 1;
        }
        // Passing the current id excludes this category from the name count, so saving without
        // renaming still passes.
        if (check_name(ClassName.Text, Convert.ToInt16(YX_ID)))
        {
            // The parent column is left out of the update, so the disabled parent dropdown cannot
            // move the category.
            string sqlstr = "Update YX_NewsClass set YX_ClassName=@YX_ClassName,YX_KeysWord=@YX_KeysWord,YX_ClassTxt=@YX_ClassTxt,YX_PageType=@YX_PageType where YX_ID=" + Convert.ToInt16(YX_ID);
            SqlCommand sqlcomd = new SqlCommand(sqlstr, conn.con);
            sqlcomd.Parameters.Add(new SqlParameter("@YX_ClassName", SqlDbType.VarChar, 50));
            sqlcomd.Parameters.Add(new SqlParameter("@YX_KeysWord", SqlDbType.VarChar, 100));
            sqlcomd.Parameters.Add(new SqlParameter("@YX_ClassTxt", SqlDbType.VarChar, 2000));
            sqlcomd.Parameters.Add(new SqlParameter("@YX_PageType", SqlDbType.Int));

            sqlcomd.Parameters[0].Value = ClassName.Text;
            sqlcomd.Parameters[1].Value = Keys_Words.Text;
            sqlcomd.Parameters[2].Value = content1.Value;
            sqlcomd.Parameters[3].Value = pagetype;

            sqlcomd.ExecuteNonQuery();
            conn.Close();
            Response.Write("<script>alert('操作成功！');location.href='YX_AdminNewsClass.aspx'</script>");
        }
        else
        {
            Response.Write("<script>alert('该分类名称已经存在！返回请从新填写！');history.back()</script>");
            // Response.End stops the page after the alert is written, so nothing else is rendered.
            Response.End();
        }


    }
    /// <summary>
    /// Builds the parent dropdown as raw HTML from every category, ordered by YX_RootID and then
    /// YX_OrderID. A row whose id equals YX_ParentID gets the selected attribute.
    /// </summary>
    public string ss()
    {
        string sqlstr = "select * from YX_NewsClass order by YX_RootID,YX_OrderID ";
        YX_sql sqlcon = new YX_sql();
        sqlcon.Open();
        SqlCommand sqlcomd = new SqlCommand(sqlstr, sqlcon.con);
        SqlDataReader sqlread = sqlcomd.ExecuteReader();
        string list = "";

        list = "<select id=classroot name=classroot runat=server disabled ><option value=0>&nbsp;&nbsp;作为一级分类&nbsp;&nbsp;</option>";
        while (sqlread.Read())
        {
            string tem = null;




            // This branch applies only when a row's own id and YX_ParentID are both 0. In that
            // case a selected value-0 option is written in place of the row's opening tag.
            if (YX_ParentID == Convert.ToInt16(sqlread["YX_ID"]) && YX_ParentID == 0)
            {
                list = list + " <option value=0  selected>&nbsp;&nbsp;作为一级分类&nbsp;&nbsp;</option>";
            }
            else
                if (YX_ParentID == Convert.ToInt16(sqlread["YX_ID"]))
                {
                    list = list + "<option value=" + sqlread["YX_ID"] + " selected>";
                }
                else
                {
                    list = list + "<option value=" + sqlread["YX_ID"] + ">";
                }



            if (Convert.ToInt16(sqlread["YX_ParentID"]) == 0)
            {
                list = list + "&nbsp;" + sqlread["YX_ClassName"].ToString();
            }
            else
            {
                // Child rows are indented by two non-breaking spaces per YX_DePath level and then
                // a branch mark. For example, depth 2 gives four spaces and then ├Name. Top-level
                // rows get one space and no mark.
                int num = Convert.ToInt16(sqlread["YX_DePath"]);
                for (int i = 0; i < num; i++)
                {
                    tem = tem + "&nbsp;&nbsp;";
                }
                list = list + tem + "├" + sqlread["YX_ClassName"].ToString();
            }
            list = list + "</option>";
        }
        sqlread.Close();
        sqlcon.Close();
        list = list + "</select>";
        return list;
    }
    /// <summary>
    /// Returns true only when no category other than classid uses the name. A null name is compared
    /// as "".
    /// </summary>
    public bool check_name(string classname, int classid)
    {
        YX_sql conn = new YX_sql();
        conn.Open();
        try
        {
            string sqlstr = "select count(*) from YX_NewsClass where YX_ClassName=@YX_ClassName and YX_ID<>" + classid + "";
            SqlCommand sqlcomd = new SqlCommand(sqlstr, conn.con);
            sqlcomd.Parameters.AddWithValue("@YX_ClassName", classname ?? "");
            int cnt = 0;
            cnt = Convert.ToInt16(sqlcomd.ExecuteScalar());
            if (cnt == 0) return true; else return false;
        }
        catch (Exception ee)
        {
            // Any database error is written into the page and reported as false, so the caller
            // treats it the same as a duplicate name.
            Response.Write(ee.Message);
            return false;
        }
        finally
        {
            conn.Close();
        }
    }
}
