/*
 * Manages product categories kept as a tree. Each YX_ProductClass row holds a parent id, a depth,
 * a child count, links to the previous and next rows of a chain, and a global YX_OrderID. On the
 * first request YX_SF chooses the panel: "Manage" shows the list in Panel2, any other value shows
 * the add form in Panel1, and "Del" also removes the category named by YX_MID. Button1_Click adds
 * a category once check_name finds its name unused, and Str_Class formats one category with
 * indentation by depth.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class Admin_YX_Product_YX_AddClass : System.Web.UI.Page
{
    ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {
       
        if (!IsPostBack)
        {
            // The title comes from application state; if "http" is not set there, ToString throws.
            this.Page.Title = Application["http"].ToString();
            // Convert.ToInt16 gives 0 for a missing YX_MID and throws for values above 32767.
            int YX_ID = Convert.ToInt16(Request.QueryString["YX_MID"]);
            string Str_Flag = Request.QueryString["YX_SF"];
            if (Str_Flag != null && Str_Flag == "Manage")
            {
                Panel1.Visible = false;
                Panel2.Visible = true;
                bind();
            }
            else
            {
                Panel2.Visible = false;
                Panel1.Visible = true;
            }
            if (Str_Flag == "Del")
            {
                del(YX_ID);
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        #region 添加分类
        ChangeHope.ChangHope_DB exc=new ChangeHope.ChangHope_DB();
        ChangeHope.ChangHope_List exc1=new ChangeHope.ChangHope_List();
        // The parent id is posted as classroot. Add_ProducClass runs only after check_name reports
        // the name free, and the redirect then shows the add form again.
        int YX_UID = Convert.ToInt16(Request.Form["classroot"]);
        string YX_Class = ClassName.Text;
        string Key_Word = Keys_Words.Text;
        string YX_Grade = Request.Form["content1"];
        string Str_Cs=YX_Cs.Text;

        if (check_name(YX_Class) == true)
        {
            exc1.Add_ProducClass(YX_UID,YX_Class,Key_Word,YX_Grade,Str_Cs);
            Response.Redirect("YX_Addclass.aspx");
        }
        else
        {
            // check_name also returns false on a database error, so an error shows this same
            // duplicate-name alert.
            Response.Write("<script>alert('该分类名称已经存在！返回请从新填写！');history.back()</script>");
            Response.End();
        }
        #endregion
    }

    /// <summary>
    /// 绑定分类列表
    /// </summary>
    private void bind()
    {
        // Fill opens the closed connection itself and closes it afterwards, so no Open is needed
        // here; rows come in YX_OrderID order, which del keeps without gaps.
        string StrSql = "select * from YX_ProductClass order by YX_OrderID";
        SqlCommand sqlcmd = new SqlCommand(StrSql, Exsql.con);
        SqlDataAdapter sqlda = new SqlDataAdapter();
        sqlda.SelectCommand = sqlcmd;
        DataSet ds = new DataSet();
        sqlda.Fill(ds, "tab2");
        dg1.DataSource = ds.Tables["tab2"].DefaultView;
        dg1.DataBind();
    }
    /// <summary>
    /// 输出新分类名称
    /// </summary>
    /// <param name="YX_ID"></param>
    /// <returns></returns>
    public string Str_Class(int YX_ID)
    {
        Exsql.Open();
        string StrSql = "select * from YX_ProductClass where YX_ID=" + YX_ID;
        SqlDataAdapter sqlda = new SqlDataAdapter(StrSql, Exsql.con);
        DataSet ds = new DataSet();
        sqlda.Fill(ds, "NewClass");
        Exsql.Close();
        DataTable dt = ds.Tables["NewClass"];
        // An id with no matching row throws here.
        DataRow dr = dt.Rows[0];
        string ss = "";
        string Str_Line = "";
        string Str_Sp = "";
        if (dt.Rows.Count > 0)
        {

            // Top-level rows (parent 0) are shown in bold. Others get one dash and six spaces per
            // depth level, so depth 2 yields 18 &nbsp; followed by "|——" and the name.
            if (Convert.ToInt16(dr["YX_ParentID"]) == 0)
            {
                ss = ss + "&nbsp;<b>" + dr["YX_ClassName"].ToString() + "</b>";
            }
            else
            {
                int a = Convert.ToInt16(dr["YX_DePath"]);
                for (int i = 0; i < a; i++)
                {
                    Str_Line += "—";
                    Str_Sp += "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";

                }
                ss = ss + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + Str_Sp + "|" + Str_Line + "" + dr["YX_ClassName"].ToString();
            }
            return ss;
        }
        return ss;
    }
    /// <summary>
    /// 删除商品分类
    /// </summary>
    /// <param name="YX_ID"></param>
    private void del(int YX_ID)
    {
        // Refuses while YX_Child is non-zero. Otherwise it decrements the parent's child count,
        // joins the previous and next rows to each other, deletes the row, and shifts every later
        // YX_OrderID down by one, so orders 1 to 5 with 3 removed become 1 to 4. The products in
        // the category are deleted too.
        Exsql.Open();
        string Strsql = "select * from YX_ProductClass where YX_ID=" + YX_ID;
        ChangeHope.ChangHope_DB exc = new ChangeHope.ChangHope_DB();
        DataSet ds = exc.Db_ds(Strsql, "isdel");
        int YX_Child = Convert.ToInt16(ds.Tables["isdel"].Rows[0]["YX_Child"]);
        int YX_PrevID = Convert.ToInt16(ds.Tables["isdel"].Rows[0]["YX_PrevID"]);
        int YX_NextID = Convert.ToInt16(ds.Tables["isdel"].Rows[0]["YX_NextID"]);
        int YX_ParentID = Convert.ToInt16(ds.Tables["isdel"].Rows[0]["YX_ParentID"]);
        int YX_OrderID = Convert.ToInt16(ds.Tables["isdel"].Rows[0]["YX_OrderID"]);
        if (YX_Child != 0)
        {
            Response.Write("<script>alert(\"不能删除该栏目,要删除改栏目请删除该栏目下的自栏目！\");history.back();</script>");
            Exsql.Close();
            Response.End();
        }
        else
        {
            if (YX_ParentID != 0)
            {
                Strsql = "update YX_ProductClass set YX_Child=YX_Child-1 where YX_ID=" + YX_ParentID;
                Exsql.Executesql(Strsql);
            }
            Strsql = "update YX_ProductClass set YX_NextID=" + YX_NextID + " where YX_ID=" + YX_PrevID;
            Exsql.Executesql(Strsql);
            Strsql = "update YX_ProductClass set YX_PrevID=" + YX_PrevID + " where YX_ID=" + YX_NextID;
            Exsql.Executesql(Strsql);
            Strsql = "delete from YX_ProductClass where YX_ID=" + YX_ID;
            Exsql.Executesql(Strsql);
            Strsql = "update YX_ProductClass set YX_OrderID=YX_OrderID-1 where YX_OrderID>" + YX_OrderID;
            Exsql.Executesql(Strsql);
            Strsql = "delete from YX_Product where YX_Class=" + YX_ID;
            Exsql.YX_ExecSql(Strsql);
            Exsql.Close();
            Response.Redirect("YX_AddClass.aspx?YX_SF=Manage");
        }
    }
    /// <summary>
    /// 检查名称是否存在
    /// </summary>
    /// <param name="classname"></param>
    /// <returns></returns>
    public bool check_name(string classname)
    {

        Exsql.Open();
        try
        {
            string sql = "select count(*) from YX_ProductClass where YX_ClassName=@ClassName";
            SqlCommand sqlcmd = new SqlCommand(sql, Exsql.con);
            sqlcmd.Parameters.AddWithValue("@ClassName", (object)classname ?? DBNull.Value);
            int State_int = 0;
            // The count is 0 only when no row has exactly this name, which gives true; any error
            // is written out and reported as false, i.e. as taken.
            State_int = Convert.ToInt16(sqlcmd.ExecuteScalar());
            if (State_int == 0)
                return true;
            else
                return false;
        }
        catch (Exception exce)
        {
            Response.Write(exce.Message);
            return false;
        }
        finally
        {
            Exsql.Close();
        }
    }
    /// <summary>
    /// Same row styling as the product list: header and footer rows (index -1) are skipped.
    /// </summary>
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex == -1)
            return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("style", "cursor:hand");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
}
