/*
 * Edits the payment key and partner values stored in table Yx_Abipay. On first load BindPayInfo
 * reads them into the two text boxes. On submit Button1_Click strips certain characters from both,
 * rejects empty results, writes the values with a parameterized update, then alerts and reloads
 * the page. Database errors are written into the response text rather than thrown.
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

public partial class Admin_Orderform_YX_Abipay : System.Web.UI.Page
{
    /// <summary>
    /// BindPayInfo and Button1_Click share one connection wrapper, and each opens and closes it
    /// around its own work.
    /// </summary>
    ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding only on the first request keeps posted edits in the text boxes from being
        // overwritten before the click handler reads them.
        if (!this.Page.IsPostBack)
        {
            BindPayInfo();
        }
    }
    private void BindPayInfo()
    {
        try
        {
            Exsql.Open();
        }
        catch (Exception ee)
        {
            Response.Write("数据库连接失败！" + ee.Message);
        }
        string commandstr = "SELECT * FROM Yx_Abipay";
        SqlCommand mycommand = new SqlCommand(commandstr, Exsql.con);
        SqlDataReader myreader = null;
        try
        {
            myreader = mycommand.ExecuteReader();
            // Only the first row is read, and columns are taken by position: 1 is the key and 2 is
            // the partner, so the column order of Yx_Abipay matters.
            if (myreader.Read())
            {
                this.paykey.Text = myreader[1].ToString();
                this.paypartner.Text = myreader[2].ToString();
            }
        }
        catch (Exception ee)
        {
            Response.Write("查询支付宝信息时出错！" + ee.Message);
        }
        if (myreader != null)
        {
            myreader.Close();
        }
        Exsql.Close();
    }
    /// <summary>
    /// 确定按钮DataUpdate
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Both fields must still have text after cleaning; a value made only of quotes, spaces or
        // angle brackets counts as empty and gets the incomplete-input alert.
        if ((ClearInputString(this.paykey.Text, this.paykey.Text.Length) != "") && (ClearInputString(this.paypartner.Text, this.paypartner.Text.Length) != ""))
        {
            try
            {
                Exsql.Open();
            }
            catch (Exception ee)
            {
                Response.Write("数据库连接失败！" + ee.Message);
            }
            // The statement has no WHERE clause, so every row in Yx_Abipay receives the new
            // values.
            string str = "UPDATE Yx_Abipay SET Yx_Key=@Yx_Key,Yx_Partner=@Yx_Partner";
            SqlCommand CM = new SqlCommand(str, Exsql.con);
            CM.Parameters.AddWithValue("@Yx_Key", ClearInputString(this.paykey.Text, this.paykey.Text.Length));
            CM.Parameters.AddWithValue("@Yx_Partner", ClearInputString(this.paypartner.Text, this.paypartner.Text.Length));
            try
            {
                CM.ExecuteNonQuery();
            }
            catch (Exception ee)
            {
                Response.Write("更新支付宝接口信息时出错！" + ee.Message);
                Exsql.Close();
                return;
            }
            Exsql.Close();
            BindPayInfo();
            // Response.End stops the page after this script, which alerts and sends the browser
            // back to YX_Abipay.aspx.
            Response.Write("<script>alert('数据更成功！');location.href='YX_Abipay.aspx'</script>");
            Response.End();
        }
        else
        {
            Response.Write("<script>alert('请输入完整信息！');history.back(-1);</script>");
            Response.End();
        }
    }
    /// <summary>
    /// 将用户SQL字符验证
    /// </summary>
    /// <param name="inputstring"></param>
    /// <param name="maxlength"></param>
    /// <returns></returns>
    private static string ClearInputString(string inputstring, int maxlength)
    {
        // Copies the input one character at a time, dropping double quotes, angle brackets and
        // spaces (inner spaces too), then removes single quotes; '=' and '!' are kept like any
        // other character. For example, ' a<b "c" ' becomes abc. Null or empty input returns an
        // empty string. Callers pass the untrimmed length as maxlength, so the trimmed text is
        // never cut.
        StringBuilder retVal = new StringBuilder();
        if ((inputstring != null) && (inputstring != string.Empty))
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength)
            {
                inputstring = inputstring.Substring(0, maxlength);
            }
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case '"':
                        retVal.Append("");
                        break;

                    case '>':
                        retVal.Append("");
                        break;

                    case '<':
                        retVal.Append("");
                        break;

                    case ' ':
                        retVal.Append("");
                        break;

                    case '=':
                    case '!':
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
