/*
 * Edits one YX_Lp row chosen by YX_MID, or deletes it when YX_FS=Del. First load reads the row
 * into the form through Exsql. Button1_Click writes the edited fields back with a parameterized
 * update and returns to AdminLp.aspx.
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
public partial class Admin_YX_Product_YX_EditLp : System.Web.UI.Page
{
    ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request["YX_FS"] == "Del")
            {
                Exsql.Open();
                // Convert.ToInt16 turns a missing YX_MID into 0 and throws on non-numeric text or
                // values above 32767.
                string Sql = "delete from YX_Lp where YX_ID=" + Convert.ToInt16(Request["YX_MID"]);
                Exsql.Executesql(Sql);
                Exsql.Close();
                ChangeHope_fc.Show_Msg("操作成功！", "AdminLp.aspx");
            }
            Exsql.Open();
            SqlDataReader _DR = Exsql.Re_dr("select * from YX_Lp where YX_ID=" + Convert.ToInt16(Request["YX_MID"]));
            // When no row has that id, the form fields stay empty.
            if (_DR.Read())
            {
                t1.Text = _DR["YX_LpName"].ToString();
                imgUrl2.Value = _DR["YX_LpPic"].ToString();
                t3.Text = _DR["YX_LpPrie"].ToString();
                t4.Text = _DR["YX_LpJF"].ToString();
                t5.Text = _DR["YX_LpNum"].ToString();
                content1.Value = _DR["YX_LpContent"].ToString();
            }
            _DR.Close();
            Exsql.Close();
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Exsql.Open();
        string updateSql = "update  YX_Lp set YX_LpName=@YX_LpName,YX_LpPic=@YX_LpPic,YX_LpPrie=@YX_LpPrie,YX_LpJF=@YX_LpJF,YX_LpNum=@YX_LpNum,YX_LpContent=@YX_LpContent where YX_ID=" + Convert.ToInt16(Request["YX_MID"]);
        SqlCommand cmd = new SqlCommand(updateSql, Exsql.con);
        //增加产品名 属性
        cmd.Parameters.Add(new SqlParameter("@YX_LpName", SqlDbType.VarChar, 50));
        cmd.Parameters.Add(new SqlParameter("@YX_LpPic", SqlDbType.VarChar, 50));
        cmd.Parameters.Add(new SqlParameter("@YX_LpPrie", SqlDbType.Float));
        cmd.Parameters.Add(new SqlParameter("@YX_LpJF", SqlDbType.Float));
        cmd.Parameters.Add(new SqlParameter("@YX_LpNum", SqlDbType.SmallInt));
        cmd.Parameters.Add(new SqlParameter("@YX_LpContent", SqlDbType.Text, 30000));
        // Parameters are set by index, so this order must match the Add calls above.
        cmd.Parameters[0].Value = t1.Text;
        cmd.Parameters[1].Value = imgUrl2.Value;
        // t3, t4 and t5 must parse as numbers, with t5 inside the Int16 range; otherwise the
        // conversion throws and the update is not run.
        cmd.Parameters[2].Value = Convert.ToDouble(t3.Text);
        cmd.Parameters[3].Value = Convert.ToDouble(t4.Text);
        cmd.Parameters[4].Value = Convert.ToInt16(t5.Text);
        // The content comes from the request value named Content1 rather than from content1.Value.
        cmd.Parameters[5].Value = Request["Content1"];
        cmd.ExecuteNonQuery();
        Exsql.Close();
        ChangeHope_fc.Show_Msg("操作成功！", "AdminLp.aspx");
    }
}
