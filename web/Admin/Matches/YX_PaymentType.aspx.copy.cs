/*
 * Manages YX_Remittance rows through the same YX_FS branching. "Edit" loads the row named by
 * YX_MID into the edit panel, "Del" deletes it and redirects, and any other value shows the add
 * panel and a grid of all rows. Button1_Click writes the edit panel's four text columns back to
 * that row, and Button2_Click1 inserts a new row from the add panel. All four stored columns are
 * text, so only the row id is converted to a number.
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

public partial class Admin_Matches_YX_PaymentType : System.Web.UI.Page
{
    /// <summary>
    /// Shared connection helper; every handler opens it around its single statement and closes it
    /// afterwards.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();
	protected void Page_Load(object sender, EventArgs e)
	{
		string flag = Request.QueryString["YX_FS"];
		string ID = Request.QueryString["YX_MID"];
		string sql = "";

		// Loading happens only on the first request, so posted edits are not overwritten before
		// the button handlers run.
		if (!IsPostBack)
		{
			if (flag == "Edit")
			{
				if (ID == null)
				{
					ChangeHope_fc.Show_Msg("非法操作！");
				}
				else if (!ChangeHope_fc.RteNum(ID))
				{
					ChangeHope_fc.Show_Msg("非法操作！");
				}
				Panel1.Visible = false;
				Panel2.Visible = true;

				// The id is converted with Convert.ToInt16 before it is placed in the SQL text:
				// null gives 0, non-digits throw, and anything above 32767 overflows.
				sql = "Select * from YX_Remittance where YX_ID=" + Convert.ToInt16(ID);
				Exc_sql.Open();
				SqlDataReader dr = Exc_sql.Re_dr(sql);
				if (dr.Read())
				{
					TextBox3.Text = dr["YX_HKFution"].ToString();
					TextBox11.Text = dr["YX_HKContent"].ToString();
					TextBox5.Text = dr["YX_Username"].ToString();
					TextBox6.Text = dr["YX_ZHao"].ToString(); 
				}
				dr.Close();
				Exc_sql.Close();
			}
			else if (flag == "Del")
			{
				Exc_sql.Open();
				sql = "Delete from YX_Remittance where YX_ID=" + Convert.ToInt16(ID);
				Exc_sql.YX_ExecSql(sql);
				Exc_sql.Close();
				// Redirecting to the page without query values makes the next request fall into
				// the list branch.
				Response.Redirect("YX_PaymentType.aspx");
			}
			else
			{
				Panel1.Visible = true;
				Panel2.Visible = false;
				this.bind();
			}
		}
	}

	/// <summary>
	/// Binds dg1 to every YX_Remittance row through ChangHope_DB. Failures are written into the
	/// page, and the finally block closes Exc_sql on both paths.
	/// </summary>
	private void bind()
	{
		try
		{

			Exc_sql.Open();
			string strsql = "select * from YX_Remittance";
			ChangHope_DB DB = new ChangHope_DB();
			DataSet ds = DB.Db_ds(strsql, "YX_Remittance");
			dg1.DataSource = ds;
			dg1.DataBind();

		}
		catch (Exception exc)
		{
			Response.Write(exc.Message);
		}
		finally
		{
			Exc_sql.Close();
		}
	}


	protected void Button2_Click(object sender, EventArgs e)
	{
	}
	protected void Button1_Click(object sender, EventArgs e)
	{
		// The id is taken from the query string of the Edit URL, which the postback keeps.
		string ID = Request.QueryString["YX_MID"];
		string sql2 = "Update YX_Remittance set YX_HKFution=@YX_HKFution,YX_HKContent=@YX_HKContent,YX_Username=@YX_Username,YX_ZHao=@YX_ZHao where YX_ID=" + Convert.ToInt16(ID);

		Exc_sql.Open();
		SqlCommand cmd = new SqlCommand(sql2, Exc_sql.con);
		// Size 50 (200 for YX_HKContent) limits what is sent; ADO.NET truncates longer text to
		// that length.
		cmd.Parameters.Add(new SqlParameter("@YX_HKFution", System.Data.SqlDbType.VarChar, 50));
		cmd.Parameters["@YX_HKFution"].Value = this.TextBox3.Text;
		cmd.Parameters.Add(new SqlParameter("@YX_HKContent", System.Data.SqlDbType.VarChar, 200));
		cmd.Parameters["@YX_HKContent"].Value = this.TextBox11.Text;
		cmd.Parameters.Add(new SqlParameter("@YX_Username", System.Data.SqlDbType.VarChar, 50));
		cmd.Parameters["@YX_Username"].Value = this.TextBox5.Text;
		cmd.Parameters.Add(new SqlParameter("@YX_ZHao", System.Data.SqlDbType.VarChar, 50));
		cmd.Parameters["@YX_ZHao"].Value = this.TextBox6.Text;
		cmd.ExecuteNonQuery();
		Exc_sql.Close();
		ChangeHope_fc.Show_Msg("操作成功！", "YX_PaymentType.aspx");
	}
	/// <summary>
	/// The add panel uses TextBox4, 9, 1 and 2, which are different boxes from the edit panel's, so
	/// the two panels keep separate values.
	/// </summary>
	protected void Button2_Click1(object sender, EventArgs e)
	{
		string ID = Request.QueryString["YX_MID"];
		string sql2 = "insert into YX_Remittance (YX_HKFution,YX_HKContent,YX_Username,YX_ZHao) values (@YX_HKFution,@YX_HKContent,@YX_Username,@YX_ZHao)";

		Exc_sql.Open();
		SqlCommand cmd = new SqlCommand(sql2, Exc_sql.con);
		cmd.Parameters.Add(new SqlParameter("@YX_HKFution", System.Data.SqlDbType.VarChar, 50));
		cmd.Parameters["@YX_HKFution"].Value = this.TextBox4.Text;
		cmd.Parameters.Add(new SqlParameter("@YX_HKContent", System.Data.SqlDbType.VarChar, 200));
		cmd.Parameters["@YX_HKContent"].Value = this.TextBox9.Text;
		cmd.Parameters.Add(new SqlParameter("@YX_Username", System.Data.SqlDbType.VarChar, 50));
		cmd.Parameters["@YX_Username"].Value = this.TextBox1.Text;
		cmd.Parameters.Add(new SqlParameter("@YX_ZHao", System.Data.SqlDbType.VarChar, 50));
		cmd.Parameters["@YX_ZHao"].Value = this.TextBox2.Text;
		cmd.ExecuteNonQuery();
		Exc_sql.Close();
		ChangeHope_fc.Show_Msg("操作成功！", "YX_PaymentType.aspx");
	}
}
