/*
 * Writes a paged table of product comments straight to the response. Rows are numbered from 1 in
 * newest-first order and shown when a < i <= b. Every row is still read, so the counter ends at
 * the total, which decides whether a next-page link appears. Each shown row links to Yx_Reply.aspx
 * with its id and the current b.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data.SqlClient;
/// <summary>
/// 商品评论列表：评论按新到旧排，显示第 a+1 到第 b 条，各链接到回复页 Yx_Reply.aspx?id=编号&amp;b=b，
/// 并有上一页、下一页（Yx_Reply 的“返回评论列表”以同样的 a、b 回到这里）
/// </summary>
public partial class Admin_Yx_Pinglun : System.Web.UI.Page
{
    ChangeHope.YX_sql exsql = new ChangeHope.YX_sql();
    public int pernum = 9;//设置每个页面显示评论的数量，与 Yx_Reply 相同
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without query values, the window covers rows 1 to pernum.
        int ano = 0;
        int bno = pernum;
        if (Request.QueryString["a"] != null)
        {
            // Convert.ToInt32 throws on a non-numeric a or b.
            ano = Convert.ToInt32(Request.QueryString["a"]);
        }
        if (Request.QueryString["b"] != null)
        {
            bno = Convert.ToInt32(Request.QueryString["b"]);
        }
        string str = "<link href='images/style.CSS' rel='stylesheet' type='text/css'><table border=0 cellpadding=0 cellspacing=0 width=100% ><tr><td height=30 bgcolor=#006600> <b><font style='font-size:14px;' color=white>&nbsp;商品评论管理：</font></b> </td></tr><tr><td height=20> </td></tr></table>"
                   + "<table border=0 align=center cellpadding=0 cellspacing=0 width=100%><tr bgcolor=whitesmoke><td height=25>商品名称</td><td>评论内容</td><td>回复内容</td><td>操作</td></tr>";
        exsql.Open();
        SqlCommand cmd = new SqlCommand("SELECT * FROM Yx_PingLun ORDER BY YX_ID DESC", exsql.con);
        SqlDataReader dr = cmd.ExecuteReader();
        int i = 0;
        while (dr.Read())
        {
            i++;
            // For example, a=9 and b=18 shows rows 10 through 18; the loop keeps reading past b
            // only to count.
            if (i > ano && i <= bno)
            {
                // The product name and comment are HTML-encoded, but the reply column is written
                // as stored, so markup saved in a reply renders.
                str = str + "<tr><td height=25>" + HttpUtility.HtmlEncode(dr["Yx_ProName"].ToString()) + "</td>"
                          + "<td style='word-break:break-all'>" + HttpUtility.HtmlEncode(dr["Yx_Content"].ToString()) + "</td>"
                          + "<td style='word-break:break-all'>" + dr["Yx_Reply"].ToString() + "</td>"
                          + "<td><a href='Yx_Reply.aspx?id=" + dr["YX_ID"] + "&b=" + bno + "'>回复</a></td></tr>";
            }
        }
        dr.Close();
        exsql.Close();
        str = str + "</table><p align=center>";
        if (ano > 0)
        {
            // The previous link moves both ends back by pernum: from a=9, b=18 it links to a=0,
            // b=9.
            str = str + "<a href='Yx_Pinglun.aspx?a=" + (ano - pernum) + "&b=" + (bno - pernum) + "'>上一页</a> ";
        }
        // By now i holds the total row count, so the next link appears only when rows exist beyond
        // b, for example 20 comments with b=18.
        if (i > bno)
        {
            str = str + "<a href='Yx_Pinglun.aspx?a=" + (ano + pernum) + "&b=" + (bno + pernum) + "'>下一页</a>";
        }
        Response.Write(str + "</p>");
    }
}
