/*
 * Shows and updates the key and partner values stored in the Yx_Abipay table. BindPayInfo reads
 * them into the two text boxes on the first request. Button1_Click cleans both inputs with
 * ClearInputString, writes them back, reloads them and sends a script that alerts and reloads the
 * page. Database errors are written into the response instead of being thrown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using ChangeHope;
using System.Data.SqlClient;
using System.Text;
public partial class Admin_Orderform_YX_Abipay : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();

	protected void Page_Load(object sender, EventArgs e)
	{
		if (!Page.IsPostBack)
		{
			this.BindPayInfo();
		}
	}

	/// <summary>
	/// A failed Open is reported but the method does not return, so the query below still runs and
	/// its own catch reports that failure too.
	/// </summary>
	private void BindPayInfo()
	{
        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！" + ex.Message);
        }

        string sqlstr = "SELECT * FROM Yx_Abipay";
        SqlCommand cmd = new SqlCommand(sqlstr, Exsql.con);
        SqlDataReader dr = null;
        try
        {
            dr = cmd.ExecuteReader();
            // Only the first row is read, and its columns are taken by position: index 1 as the
            // key and index 2 as the partner.
            if (dr.Read())
            {
                this.paykey.Text = dr[1].ToString();//获取 key
                this.paypartner.Text = dr[2].ToString();//获得partner
            }
        }
        catch (Exception ex) { Response.Write("查询支付宝信息时出错！" + ex.Message); }
        if (dr != null) dr.Close();
        Exsql.Close();
	}
	protected void Button1_Click(object sender, EventArgs e)
	{
        // Both values must still be non-empty after cleaning; a key made only of spaces, for
        // example, cleans to "" and the page alerts and goes back.
        if (ClearInputString(this.paykey.Text, this.paykey.Text.Length) != "" && ClearInputString(this.paypartner.Text, this.paypartner.Text.Length) != "")
		{
            try
            {
                Exsql.Open();
            }
            catch (Exception ex)
            {
                Response.Write("数据库连接失败！" + ex.Message);
            }
            // The statement has no WHERE clause, so it sets both columns on every row of
            // Yx_Abipay.
            string strsql = "UPDATE Yx_Abipay SET Yx_Key=@Yx_Key,Yx_Partner=@Yx_Partner";
            SqlCommand cmd = new SqlCommand(strsql, Exsql.con);
            cmd.Parameters.AddWithValue("@Yx_Key", ClearInputString(this.paykey.Text
				, this.paykey.Text.Length));
            cmd.Parameters.AddWithValue("@Yx_Partner", ClearInputString(this.paypartner.Text
                , this.paypartner.Text.Length));
            // When the update fails, the connection is closed and the method returns before the
            // reload and the redirect script.
            try { cmd.ExecuteNonQuery(); } catch (Exception ex) { Response.Write("更新支付宝接口信息时出错！" + ex.Message); Exsql.Close(); return; }
            Exsql.Close();
			this.BindPayInfo();
            Response.Write("<script>alert('数据更成功！');location.href='YX_Abipay.aspx'</script>");
			// Response.End stops the page here, so nothing after the script is rendered.
			Response.End();
		}
		else
		{
            Response.Write("<script>alert('请输入完整信息！');history.back(-1);</script>");
			Response.End();
		}
	}
	//简单清理待插入字串的函数
	static private string ClearInputString(string inputstring, int maxlength)
	{
		// 返回干净的字符串
		StringBuilder retVal = new StringBuilder();

		// 判断是否为空字符串
		if ((inputstring != null) && (inputstring != String.Empty))
		{
			// 头尾去空格
			inputstring = inputstring.Trim();

			// 字符串的大小是否大于最大的大度
			if (inputstring.Length > maxlength)
			{
				// 取最大值
				inputstring = inputstring.Substring(0, maxlength);
			}

			// 去掉空格和 ' > < " 等字符 防止XSS跨站脚本攻击 和SQL注射
			for (int i = 0; i < inputstring.Length; i++)
			{
				// Trims the input, cuts it to maxlength, then drops spaces, double quotes, < and
				// >, keeping every other character; single quotes are removed afterwards. Callers
				// pass the text's own length, so the cut never applies. For example, "  a 'b'<c> "
				// becomes "abc". Null or empty input returns "".
				switch (inputstring[i])
				{
					case ' ':
						retVal.Append("");
						break;
					case '"':
						retVal.Append("");
						break;
					case '>':
						retVal.Append("");
						break;
					case '<':
						retVal.Append("");
						break;
					// '!' and '=' are appended unchanged, just as in the default case.
					case '!':
						retVal.Append(inputstring[i]);
						break;
					case '=':
						retVal.Append(inputstring[i]);
						break;
					default:
						retVal.Append(inputstring[i]);
						break;
				}
			}
			// 删除返回值中所有的单引号
			retVal.Replace("'", "");

		}
		// Only the trim, the length cut and the removals shape the result; letter case and all
		// other characters are kept as they are.
		return retVal.ToString();
	}
	}
