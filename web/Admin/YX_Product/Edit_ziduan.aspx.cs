/*
 * Loads one YX_Product_ziduan row, chosen by the YX_ID request value, into the zdname and zd1 to
 * zd10 inputs, and Button1_Click writes those eleven input values back to the same row. Both the
 * read and the update take the row ID from the request rather than from page state, so YX_ID has
 * to stay in the URL across the postback.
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

public partial class Admin_YX_Product_Edit_ziduan : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Filling the inputs only on the first request keeps the database values from overwriting
        // what the user typed before Button1_Click reads the inputs on postback.
        if (!IsPostBack)
        {
            ChangeHope.YX_sql ex = new ChangeHope.YX_sql();
            // Convert.ToInt32 turns a missing YX_ID into 0 and throws on non-numeric text, so only
            // an integer is concatenated into the query. When no row matches, Read returns false
            // and the inputs stay empty.
            string sql = "select * from YX_Product_ziduan where YX_ID="+Convert.ToInt32(Request["YX_ID"])+"";
            SqlDataReader dr=ex.Re_dr(sql);
            if (dr.Read())
            {
                this.zdname.Value = dr["zdname"].ToString();
                this.zd1.Value = dr["zd1"].ToString();
                this.zd2.Value = dr["zd2"].ToString();
                this.zd3.Value = dr["zd3"].ToString();
                this.zd4.Value = dr["zd4"].ToString();
                this.zd5.Value = dr["zd5"].ToString();
                this.zd6.Value = dr["zd6"].ToString();
                this.zd7.Value = dr["zd7"].ToString();
                this.zd8.Value = dr["zd8"].ToString();
                this.zd9.Value = dr["zd9"].ToString();
                this.zd10.Value = dr["zd10"].ToString();
            }
            dr.Close();
            ex.Close();
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        ChangeHope.YX_sql ex = new ChangeHope.YX_sql();
        string sql = "Update YX_Product_ziduan set zdname=@zdname,zd1=@zd1,";
        sql = sql + "zd2=@zd2,zd3=@zd3,zd4=@zd4,zd5=@zd5,zd6=@zd6,zd7=@zd7,zd8=@zd8,zd9=@zd9,zd10=@zd10 where YX_ID="+Convert.ToInt32(Request["YX_ID"])+"";
        SqlCommand cmd = new SqlCommand(sql,ex.con);
        cmd.Parameters.Add(new SqlParameter("@zdname", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd1", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd2", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd3", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd4", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd5", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd6", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd7", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd8", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd9", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd10", SqlDbType.VarChar, 200));

        // Values are set by position, so each index must match the order in which the parameters
        // were added above: 0 is zdname, and 1 to 10 are zd1 to zd10.
        cmd.Parameters[0].Value = this.zdname.Value;
        cmd.Parameters[1].Value = this.zd1.Value;
        cmd.Parameters[2].Value = this.zd2.Value;
        cmd.Parameters[3].Value = this.zd3.Value;
        cmd.Parameters[4].Value = this.zd4.Value;
        cmd.Parameters[5].Value = this.zd5.Value;
        cmd.Parameters[6].Value = this.zd6.Value;
        cmd.Parameters[7].Value = this.zd7.Value;
        cmd.Parameters[8].Value = this.zd8.Value;
        cmd.Parameters[9].Value = this.zd9.Value;
        cmd.Parameters[10].Value = this.zd10.Value;
        // The command runs on ex.con, so the connection has to be opened here, before
        // ExecuteNonQuery.
        ex.Open();
        cmd.ExecuteNonQuery();
        ex.Close();
        ChangeHope.ChangeHope_fc.Show_Msg("操作成功", "addziduan.aspx");
    }
}
