/*
 * Edits a YX_prosx series row. First load reads the row named by YX_id into TextBox1 and the
 * prosx1 selector, and Button3_Click1 saves the new name and parent. Two hidden fields carry ids
 * across the postback: HiddenField1 holds the edited row and HiddenField2 holds the YX_Mid used
 * for the return link.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ChangeHope;
/// <summary>
/// 修改产品系列
/// </summary>
public partial class Admin_YX_Product_YX_editprosx : System.Web.UI.Page
{
    ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Exsql.Open();
            string ss = "";
            ss = "Select * from YX_prosx where YX_ID=" + Convert.ToInt16(Request["YX_id"]) + "";
            SqlCommand comm = new SqlCommand(ss, Exsql.con);
            // With CloseConnection, closing dr also closes Exsql.con.
            SqlDataReader dr = comm.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
            try
            {
                if (dr.Read())
                {
                    TextBox1.Text = dr[3].ToString();//名字
                    if (Convert.ToInt16(dr["YX_parentID"]) == 0)
                    {
                        prosx1.NOSet = 1;  //如果选了 “未选系列”  NOset=1
                    }
                    //以下两行代码是类名绑定 classroot值，在classroot类中定义了，在编辑页面处理
                    prosx1.SelectID = Convert.ToInt16(dr["YX_parentID"]);   //原文件类名      
                    prosx1.Classid = Convert.ToInt16(Request.QueryString["YX_Mid"]);//传值要编辑的id
                    HiddenField1.Value = dr[0].ToString();//标识要编辑的id
                    // QueryString["YX_Mid"] must be present; a missing value makes ToString throw
                    // a NullReferenceException.
                    HiddenField2.Value = Request.QueryString["YX_Mid"].ToString();//返回所要ID
                }
            }
            finally
            {
                dr.Close();
                Exsql.Close();
            }
        }
    }
    //  sql 执行成功后返回页面 传ID
    protected void Button3_Click1(object sender, EventArgs e)
    {
        Exsql.Open();
        //保存修改后的内容到数据库
        string myquery = "update YX_prosx set YX_name=@YX_name,YX_parentid=" + Convert.ToInt16(Request.Form["classroot"]) + " where YX_ID=" + Convert.ToInt16(HiddenField1.Value) + "";
        SqlCommand mydqq = new SqlCommand(myquery, Exsql.con);
        // The name goes in as typed; a parameter needs no doubled quotes.
        mydqq.Parameters.AddWithValue("@YX_name", TextBox1.Text);
        mydqq.ExecuteNonQuery();
        Exsql.Close();
        // The return URL carries the id kept in HiddenField2 back to YX_prosx.aspx.
        ChangeHope_fc.Show_Msg("操作成功！", "YX_prosx.aspx?YX_FS=admin&YX_MID=" + Convert.ToInt16(HiddenField2.Value) + "");
    }
}
