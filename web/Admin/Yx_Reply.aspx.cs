/*
 * Shows one product comment chosen by id, together with a reply form, and saves the reply.
 * Page_Load redirects to Yx_Pinglun.aspx when id is missing. Otherwise BindData writes the header
 * and form, and on a post carrying both the reply button and replycontent, UpdateReply stores the
 * filtered text. UpdateReply then ends the response with an alert. The b value carries the list
 * position used by the back link.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
/// <summary>
/// 回复商品评论
/// </summary>
public partial class Admin_Yx_Reply : System.Web.UI.Page
{
    ChangeHope.YX_sql exsql = new ChangeHope.YX_sql();
    /// <summary>
    /// Page size used to rebuild the back link: a=b-pernum and b=bno, so b=18 gives a=9.
    /// </summary>
    public int pernum = 9;//设置每个页面显示评论的数量
    /// <summary>
    /// Read from the query string or the form. The form posts to "?", which drops the query string,
    /// so id is sent back in a hidden field.
    /// </summary>
    public string idno = HttpContext.Current.Request["id"];//用ID来返回相关信息
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without b the default is pernum, so the back link becomes a=0&b=9, the first page.
        int bno = pernum;
        if (Request.QueryString["b"] != null)
        {
            bno = Convert.ToInt32(Request.QueryString["b"]);
        }
        if (idno != null)
        {
            // The form is written before any update, so on a post the page output is the form
            // followed by the alert script.
            BindData(idno, bno);//显示待回复评论的相关内容
            if (Request.Form["reply"] != null && Request["replycontent"] != null)
            {
                // maxlength is the input's own length, so truncation never happens here; only
                // trimming and character removal apply.
                UpdateReply(idno, ClearInputString(Request["replycontent"], Request["replycontent"].Length));//将回复内容更新到表中
            }
        }
        else
        {
            Response.Redirect("Yx_Pinglun.aspx");
        }

    }
    private void BindData(string id, int bno)//显示待回复评论的相关内容
    {
        string str = "<link href='images/style.CSS' rel='stylesheet' type='text/css'><table border=0 cellpadding=0 cellspacing=0 width=100% ><tr><td height=30 bgcolor=#006600> <b><font style='font-size:14px;' color=white>&nbsp;商品评论管理：</font></b> </td></tr><tr><td height=20> </td></tr></table>";
        try
        {
            // If Open fails, the message is written and execution continues. The query below then
            // fails and is reported by the second catch.
            exsql.Open();
        }
        catch (Exception e)
        {
            Response.Write("数据库连接失败！" + e.Message);
        }
        string strSQL = "SELECT * FROM Yx_PingLun WHERE YX_ID=@id";
        SqlDataReader dr = null;
        SqlCommand cmd = new System.Data.SqlClient.SqlCommand(strSQL, exsql.con);
        cmd.Parameters.AddWithValue("@id", id);
        try
        {
            dr = cmd.ExecuteReader();
            // With no matching row, only the header table is written.
            if (dr.Read())//如果在评论表中可以检索到则以如下方式显示在页面中
            {
                // The id, product name and comment text are HTML-encoded. The stored reply is
                // placed as the textarea's initial value so it can be edited.
                str = str + "<form name=formreply method=post action=?>"
                           + "<table border=0 align=center cellpadding=0 cellspacing=0 bgcolor=aliceblue>"
                           + "<tr>"
                           + "<td width=100 height=25   bgcolor=whitesmoke>&nbsp;&nbsp;商品名称：<input type=hidden name=id value=\"" + HttpUtility.HtmlEncode(idno) + "\"></td>"
                           + "<td width=400 style='word-break:break-all' bgcolor=whitesmoke><font color=red>" + HttpUtility.HtmlEncode(dr["Yx_ProName"].ToString()) + "</font></td>"
                           + "</tr>"
                           + "<tr>"
                           + "<td height=25>&nbsp;&nbsp;评论内容：</td>"
                           + "<td style='word-break:break-all' width=400>" + HttpUtility.HtmlEncode(dr["Yx_Content"].ToString()) + "</td>"
                           + "</tr>"
                           + "<tr>"
                           + "<td>&nbsp;&nbsp;回复内容：</td>"
                           + "<td><textarea name='replycontent' cols='68' rows='8'>" + dr["Yx_Reply"].ToString() + "</textarea></td>"
                           + "</tr>"
                           + "<tr>"
                           + "<td colspan=2 align=center><input type=submit value=回复 name=reply>&nbsp;&nbsp;&nbsp;&nbsp;<a href='Yx_Pinglun.aspx?a=" + (bno - pernum) + "&b=" + bno + "'>返回评论列表</a></td>"
                           + "</tr>"
                           + "</table>"
                           + "</form>";

            }
        }
        catch (Exception ex)
        {
            Response.Write("查询具体产品评论时出错！" + ex.Message);
        }
        if (dr != null)
        {
            dr.Close();
        }
        exsql.Close();
        Response.Write(str);

    }
    private void UpdateReply(string id, string replycontent)//将回复内容更新到表中
    {
        try
        {
            // Errors from opening and from the update are written out and do not stop the method.
            exsql.Open();
        }
        catch (Exception e)
        {
            Response.Write("数据库连接失败！" + e.Message);
        }
        string strSQL = "UPDATE Yx_PingLun SET Yx_Reply=@reply WHERE YX_ID=@id";
        SqlCommand cmd = new SqlCommand(strSQL, exsql.con);
        cmd.Parameters.AddWithValue("@reply", replycontent);
        cmd.Parameters.AddWithValue("@id", id);
        try
        {
            cmd.ExecuteNonQuery();
        }
        catch (Exception e)
        {
            Response.Write("修改回复信息时出错！" + e.Message);
        }

        // Written after the try block whatever the outcome; Response.End then stops the page.
        Response.Write("<script>alert('回复成功!');history.back(-1);</script>");
        Response.End();
    }//用以过滤数据转换可能危险的字符
    /// <summary>
    /// Trims the input, cuts it to maxlength, and removes every space, double quote, angle bracket
    /// and single quote. For example, " a &lt;b&gt;'c' " becomes "abc". Null or empty input returns
    /// an empty string.
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        System.Text.StringBuilder retVal = new System.Text.StringBuilder();
        if (inputstring != null && inputstring != System.String.Empty)
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength)
                inputstring = inputstring.Substring(0, maxlength);
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case ' ':
                        retVal.Append("");
                        break;
                    case '\"':
                        retVal.Append("");
                        break;
                    case '>':
                        retVal.Append("");
                        break;
                    case '<':
                        retVal.Append("");
                        break;
                    default:
                        retVal.Append(inputstring[i]);
                        break;
                }
            }
            retVal.Replace("'", "");
        }
        return retVal.ToString();
    }
}
