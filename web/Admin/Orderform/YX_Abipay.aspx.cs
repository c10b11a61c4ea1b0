/*
 * Lets an admin view and change the key and partner values kept in Yx_Abipay. BindPayInfo reads
 * the first row into the paykey and paypartner boxes on first load and again after a save.
 * Button1_Click cleans both boxes with ClearInputString and rejects the form when either comes out
 * empty. Otherwise it writes both to the table and reloads the page through a script alert.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ChangeHope;
using System.Web.Profile;

public partial class Admin_Orderform_YX_Abipay : System.Web.UI.Page
{
    #region 申明SQL对象
    YX_sql Exsql = new YX_sql();
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        { 
            BindPayInfo();
        }
    }

    private void BindPayInfo()
    {
        #region 数据库连接
        // A failed Open is only reported; the method carries on to the query.
        try
        { Exsql.Open(); }
        catch (Exception Ex)
        {
            Response.Write("数据库连接失败！" + Ex.Message);
        }
        #endregion

        string sql = "SELECT * FROM Yx_Abipay";
        SqlCommand cmd = new SqlCommand(sql, Exsql.con);
        SqlDataReader Sdr = null;

        try
        {
            Sdr = cmd.ExecuteReader();
            // Columns are read by position: the second and third columns of the first row feed the
            // key and partner boxes, and the first column is skipped.
            if (Sdr.Read())
            { 
                paykey.Text = Sdr[1].ToString();
                paypartner.Text = Sdr[2].ToString();
            }
        }
        catch (Exception ex)
        { Response.Write("查询支付宝信息时出错！" + ex.Message); }
        if (Sdr != null) Sdr.Close();

        Exsql.Close();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // Both values must be non-empty after cleaning, so input made only of spaces, quotes or
        // angle brackets counts as missing.
        if (ClearInputString(paykey.Text, paykey.Text.Length) != "" && ClearInputString(paypartner.Text, paypartner.Text.Length) != "")
        {
            #region 数据库连接
            try
            { Exsql.Open(); }
            catch (Exception Ex)
            {
                Response.Write("数据库连接失败！" + Ex.Message);
            }
            #endregion

            // No WHERE clause, so every row of Yx_Abipay receives the new key and partner.
            String sql = "UPDATE Yx_Abipay SET Yx_Key=@Yx_Key,Yx_Partner=@Yx_Partner";

            SqlCommand cmd = new SqlCommand(sql, Exsql.con);
            cmd.Parameters.AddWithValue("@Yx_Key", ClearInputString(paykey.Text, paykey.Text.Length));
            cmd.Parameters.AddWithValue("@Yx_Partner", ClearInputString(paypartner.Text, paypartner.Text.Length));
            // On a failed update the error is written, the connection closed and the method
            // returns before the reload.
            try
            {  cmd.ExecuteNonQuery(); }
            catch (Exception Ex)
            {  Response.Write("更新支付宝接口信息时出错！" + Ex.Message); Exsql.Close(); return; }
            Exsql.Close();
            BindPayInfo();
            Response.Write("<script>alert('数据更成功！');location.href='YX_Abipay.aspx'</script>");
            // Response.End stops the page after the alert script, and the script then reloads the
            // page by GET.
            Response.End();

        }
        else
        {
            Response.Write("<script>alert('请输入完整信息！');history.back(-1);</script>");
            Response.End();
        }
    }





    #region 字串清理函数
    /// <summary>
    /// 过滤用户输入的字符串
    /// </summary>
    /// <param name="InputString">原始字符串</param>
    /// <param name="MaxLength">字符最大长度</param>
    /// <returns></returns>
    private static string ClearInputString(string inputstring, int maxlength)
    {
        // Trims, cuts to maxlength, drops double quotes, angle brackets and spaces, then removes
        // single quotes; null or empty input yields an empty string. Callers pass the text's own
        // length, so the cut never shortens anything after Trim. Example: ` a "b"<c>= 'd'! `
        // becomes `abc='d'!` in the loop and `abc=d!` after the Replace.
        StringBuilder retval = new StringBuilder();
        if (inputstring != null && inputstring != String.Empty)
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength)
                inputstring = inputstring.Substring(0, maxlength);
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case '"':
                        retval.Append("");
                        break;
                    case '>':
                        retval.Append("");
                        break;
                    case '<':
                        retval.Append("");
                        break;
                    // The '=' and '!' cases append the character just as default does.
                    case '=':
                        retval.Append(inputstring[i]);
                        break;
                    case ' ':
                        retval.Append("");
                        break;
                    case '!':
                        retval.Append(inputstring[i]);
                        break;
                    default:
                        retval.Append(inputstring[i]);
                        break;
                }
            }
            // Single quotes are removed after the loop, over the whole built string.
            retval.Replace("'", "");
        }
        return retval.ToString();
    }
    #endregion
}
