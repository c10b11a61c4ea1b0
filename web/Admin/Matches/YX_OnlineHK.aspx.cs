/*
 * Edits the two fixed rows of YX_Onlinepayment, YX_ID 1 and 2, each with its own set of boxes and
 * its own enabled check box. Page_Load reads both rows on the first request only, and
 * Button1_Click and Button2_Click each write back one row. Row 1 also carries YX_AdiUser, shown in
 * TextBox7, which only that row's load and save touch.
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



public partial class Admin_Matches_YX_OnlineHK : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    /// <summary>
    /// sql and sql2 are scratch fields reused by the load and save methods. A new page object
    /// serves each request, so no value in them lasts between requests.
    /// </summary>
    string sql = "";
    string sql2 = "";
	protected void Page_Load(object sender, EventArgs e)
	{
		if (!IsPostBack)
		{

			Exsql.Open();
			sql = "select * from YX_Onlinepayment where YX_ID=1";
			SqlDataReader dr = Exsql.Re_dr(sql);
			if (dr.Read())
			{
				Label1.Text = dr["YX_ID"].ToString();
				this.TextBox2.Text = dr["YX_HankName"].ToString();
				this.TextBox3.Text = dr["YX_HankUser"].ToString();
				this.TextBox4.Text = dr["YX_HankXX"].ToString();
				this.TextBox7.Text = dr["YX_AdiUser"].ToString();
				// YX_HankOk is treated as a flag: 1 ticks the box, and any other value, for
				// example 0 or 2, leaves it clear.
				int enabled = Convert.ToInt16(dr["YX_HankOk"]);
				if (enabled == 1)
				{
					CheckBox1.Checked = true;
				}
				else
				{
					CheckBox1.Checked = false;
				}
			}
			dr.Close();
			Exsql.Close();
			
			// The connection is opened again because it was closed after the first row was read.
			Exsql.Open();
			sql2 = "select * from YX_Onlinepayment where YX_ID=2";
			SqlDataReader dr2 = Exsql.Re_dr(sql2);
			if (dr2.Read())
			{
				Label2.Text = dr2["YX_ID"].ToString();
				this.TextBox1.Text = dr2["YX_HankName"].ToString();
				this.TextBox5.Text = dr2["YX_HankUser"].ToString();
				this.TextBox6.Text = dr2["YX_HankXX"].ToString();
				int enabled2 = Convert.ToInt16(dr2["YX_HankOk"]);
				if (enabled2 == 1)
				{
					CheckBox2.Checked = true;
				}
				else
				{
					CheckBox2.Checked = false;
				}
			}
			dr2.Close();
			Exsql.Close();
			
		}
	}

	protected void Button1_Click(object sender, EventArgs e)
	{
		// Maps the check box to 1 or 0. Only these two integers are concatenated into the SQL
		// text; the text fields go through parameters.
		int enabled = 0;
		if (CheckBox1.Checked)
		{
			enabled = 1;
		}
		else
		{
			enabled = 0;
		}
		Exsql.Open();
		sql = "Update YX_Onlinepayment set YX_HankName=@YX_HankName,YX_HankUser=@YX_HankUser,YX_HankXX=@YX_HankXX,YX_HankOk=" + enabled + ",YX_AdiUser=@YX_AdiUser where YX_ID=1";
		SqlCommand cmd = new SqlCommand(sql, Exsql.con);
		cmd.Parameters.AddWithValue("@YX_HankName", this.TextBox2.Text);
		cmd.Parameters.AddWithValue("@YX_HankUser", this.TextBox3.Text);
		cmd.Parameters.AddWithValue("@YX_HankXX", this.TextBox4.Text);
		cmd.Parameters.AddWithValue("@YX_AdiUser", this.TextBox7.Text);
		cmd.ExecuteNonQuery();
		Exsql.Close();
		ChangeHope_fc.Show_Msg("操作成功！", "YX_OnlineHK.aspx");
	}
	protected void Button2_Click(object sender, EventArgs e)
	{
		int enabled = 0;
		if (CheckBox2.Checked)
		{
			enabled = 1;
		}
		else
		{
			enabled = 0;
		}
		Exsql.Open();
		// Unlike row 1, this update leaves YX_AdiUser untouched.
		sql = "Update YX_Onlinepayment set YX_HankName=@YX_HankName,YX_HankUser=@YX_HankUser,YX_HankXX=@YX_HankXX,YX_HankOk=" + enabled + " where YX_ID=2";
		SqlCommand cmd = new SqlCommand(sql, Exsql.con);
		cmd.Parameters.AddWithValue("@YX_HankName", this.TextBox1.Text);
		cmd.Parameters.AddWithValue("@YX_HankUser", this.TextBox5.Text);
		cmd.Parameters.AddWithValue("@YX_HankXX", this.TextBox6.Text);
		cmd.ExecuteNonQuery();
		Exsql.Close();
		ChangeHope_fc.Show_Msg("操作成功！", "YX_OnlineHK.aspx");
	}
}
