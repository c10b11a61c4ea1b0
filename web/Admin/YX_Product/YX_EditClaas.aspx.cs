/*
 * Edits one product class, chosen by the YX_MID query value. The first load checks the ID with
 * RteNum, copies the class row into the form fields and records its parent in YX_ParentID. ss then
 * uses YX_ParentID to preselect an option in a disabled drop-down of all classes. Button1_Click
 * writes the name, keywords and text back by ID and redirects to the class manager. check_name
 * reports whether another class already uses a given name.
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
using System.Data.SqlClient;

public partial class Admin_YX_Product_YX_EditClaas : System.Web.UI.Page
{
    /// <summary>
    /// Convert.ToString turns a missing referrer into an empty string.
    /// </summary>
    private string url = Convert.ToString(HttpContext.Current.Request.UrlReferrer);
    /// <summary>
    /// This is set only during the first load. A postback builds a new page instance, so any call
    /// to ss during a postback sees 0.
    /// </summary>
    private int YX_ParentID;
    public void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string YX_id = Request.QueryString["YX_MID"].ToString();
            if (!ChangeHope_fc.RteNum(YX_id))
            {
                // Server.Transfer ends the current page, so an ID that fails RteNum never reaches
                // the query.
                Server.Transfer("../../erro.html", false);
            }
            this.Page.Title = Application["http"].ToString();
            ChangHope_DB db = new ChangHope_DB();
            DataSet mydt = db.Db_ds("select * from YX_ProductClass where YX_ID=" + Convert.ToInt16(YX_id), "temclass");
            // Rows[0] throws when no class has this ID.
            YX_ParentID = Convert.ToInt16(mydt.Tables["temclass"].Rows[0]["YX_ParentID"]);
            ClassName.Text = mydt.Tables["temclass"].Rows[0]["YX_ClassName"].ToString();
            Keys_Words.Text = mydt.Tables["temclass"].Rows[0]["YX_KeysWord"].ToString();
            content1.Value = mydt.Tables["temclass"].Rows[0]["YX_ClassTxt"].ToString();
            // Binding runs after YX_ParentID is set, so any expression evaluated during it sees
            // the loaded parent.
            this.Page.DataBind();
        }


    }


    protected void Button1_Click(object sender, EventArgs e)
    {
        // The ID is read again from the query string. A non-numeric value makes Convert.ToInt16
        // throw before any update is made.
        string YX_id = Request.QueryString["YX_MID"].ToString();

        YX_sql Sql = new YX_sql();

        Sql.Open();
        string mysql = "update YX_ProductClass set YX_ClassName=@YX_ClassName,YX_KeysWord=@YX_KeysWord,YX_ClassTxt=@YX_ClassTxt where YX_ID=" + Convert.ToInt16(YX_id);


        SqlCommand Comm = new SqlCommand(mysql, Sql.con);

        // The sizes 50, 200 and 200 fix the varchar lengths sent for the three parameters.
        Comm.Parameters.Add(new SqlParameter("@YX_ClassName", SqlDbType.VarChar, 50));
        Comm.Parameters.Add(new SqlParameter("@YX_KeysWord", SqlDbType.VarChar, 200));
        Comm.Parameters.Add(new SqlParameter("@YX_ClassTxt", SqlDbType.VarChar, 200));

        Comm.Parameters[0].Value = ClassName.Text;
        Comm.Parameters[1].Value = Keys_Words.Text;
        Comm.Parameters[2].Value = content1.Value;

        Comm.ExecuteNonQuery();
        Sql.Close();
        Response.Write("<script>alert('操作成功！');location.href='YX_AddClass.aspx?YX_SF=Manage'</script>");
    }
    public string ss()
    {
        // Sorting by YX_RootID and then YX_OrderID keeps each root class together with its
        // descendants, in their stored order.
        string strsql = "select * from YX_productClass order by YX_RootID,YX_OrderID ";
        YX_sql exsql = new YX_sql();
        exsql.Open();
        SqlCommand YXsqlcomm = new SqlCommand(strsql, exsql.con);
        System.Data.SqlClient.SqlDataReader dr = YXsqlcomm.ExecuteReader(); 
        string temstr = "";
        temstr = "<select id=classroot name=classroot runat=server disabled ><option value=0>&nbsp;&nbsp;作为一级分类&nbsp;&nbsp;</option>";
        while (dr.Read())
        {
            string temfill = null;
            // When the parent is 0, a row with YX_ID 0 adds a second, selected "top level" option.
            // Otherwise the row whose ID equals the parent is marked selected.
            if (YX_ParentID == Convert.ToInt16(dr["YX_ID"])&&YX_ParentID==0)//选中二级导航
            {
                temstr = temstr + " <option value=0  selected>&nbsp;&nbsp;作为一级分类&nbsp;&nbsp;</option>";
            }
            else if (YX_ParentID == Convert.ToInt16(dr["YX_ID"]))
            {
                temstr = temstr + "<option value=" + dr["YX_ID"] + " selected>";

            }
            else
            {
                temstr = temstr + "<option value=" + dr["YX_ID"] + ">";
            }
            if (Convert.ToInt16(dr["YX_ParentID"]) == 0)
            {
                temstr = temstr + "&nbsp;" + dr["YX_ClassName"].ToString();
            }
            else//填充分类前面的空格 
            {
                // Each depth level adds two &nbsp;, so a class with YX_DePath 2 is written as four
                // &nbsp; followed by ├ and its name.
                for (int k = Convert.ToInt16(dr["YX_DePath"]), i = 0; i < k; i++)
                    temfill = temfill + "&nbsp;&nbsp;";
                temstr = temstr + temfill + "├" + dr["YX_ClassName"].ToString();
            }
            temstr = temstr + "</option>";
        }
        dr.Close();
        exsql.Close();
        temstr = temstr + "</select>";
        return temstr;

    }

    /// <summary>
    /// Counts the classes with the same name whose ID differs from classid, and returns true only
    /// when that count is 0. A null name is compared as "". On an error it writes the message and
    /// returns false.
    /// </summary>
    public bool check_name(string classname, int classid)
    {
        YX_sql Exsqlck = new YX_sql();
        Exsqlck.Open();
        try
        {
            string sqlstr = "select count(*) from YX_ProductClass where YX_ClassName=@YX_ClassName and YX_ID<>" + classid;
            SqlCommand sqlcomm = new SqlCommand(sqlstr, Exsqlck.con);
            sqlcomm.Parameters.Add(new SqlParameter("@YX_ClassName", SqlDbType.VarChar, 50));
            sqlcomm.Parameters[0].Value = classname ?? "";
            int i = 0;
            i = Convert.ToInt16(sqlcomm.ExecuteScalar());
            if (i == 0)
            {
                return true;
            }
            else
            {
                return false;

            }

        }
        catch (Exception e)
        {
            Response.Write(e.Message);
            return false;
        }
        finally
        {
            Exsqlck.Close();
        }


    }
}
