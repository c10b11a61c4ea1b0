/*
 * Manages rows of the YX_Matches table from one page, branching on the YX_FS query value. "Edit"
 * fills the edit panel from the row named by YX_MID, "Del" deletes that row and redirects back,
 * and any other value shows the add panel with the list grid. Button1_Click saves the edit panel
 * back to the same row, and Button2_Click1 inserts a new row from the add panel. Each handler
 * opens the shared YX_sql connection, runs one statement, closes it and then shows a message.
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

public partial class Admin_Matches_YX_Matches : System.Web.UI.Page
{
    /// <summary>
    /// Shared by every handler; each one opens it, runs its statement and closes it again.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();
	protected void Page_Load(object sender, EventArgs e)
	{
		string flag = Request.QueryString["YX_FS"];
		string ID = Request.QueryString["YX_MID"];
		string sql = "";

		// On postback the controls keep their posted values, so the panels are set and loaded only
		// on the first request.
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

				// Convert.ToInt16 turns the id into a number before it goes into the SQL text; a
				// null id becomes 0, text that is not a number throws, and values above 32767
				// overflow.
				sql = "Select * from YX_Matches where YX_ID=" + Convert.ToInt16(ID);
				Exc_sql.Open();
				SqlDataReader dr = Exc_sql.Re_dr(sql);
				if (dr.Read())
				{
					TextBox3.Text = dr["YX_DowryType"].ToString();
					// Numeric columns are shown with two decimals, so a stored 12.5 is displayed
					// as 12.50.
					TextBox2.Text = Convert.ToDouble(dr["YX_Qdprice"]).ToString("0.00");
					TextBox1.Text = Convert.ToDouble(dr["YX_QdWeight"]).ToString("0.00");
					TextBox5.Text = Convert.ToDouble(dr["YX_XFDW"]).ToString("0.00");
					TextBox11.Text = dr["YX_Content"].ToString();
				}
				dr.Close();
				Exc_sql.Close();
			}
			else if (flag == "Del")
			{
				Exc_sql.Open();
				// After the delete it redirects to the bare page URL, which carries no YX_FS, so
				// the next load takes the list branch.
				sql = "Delete from YX_Matches where YX_ID=" + Convert.ToInt16(ID);
				Exc_sql.YX_ExecSql(sql);
				Exc_sql.Close();
				Response.Redirect("YX_Matches.aspx");

			}
			else
			{
				Panel1.Visible = true;
				Panel2.Visible = false;
				// The add form's three numeric boxes start at 0.00, so an insert made without
				// editing them still sends numbers.
				this.TextBox6.Text = "0.00";
				this.TextBox7.Text = "0.00";
				this.TextBox8.Text = "0.00";
				this.bind();
			}
		}
	}

	/// <summary>
	/// Fills dg1 with every YX_Matches row through ChangHope_DB. Any error is written into the
	/// response rather than thrown, and the finally block closes Exc_sql whether or not binding
	/// worked.
	/// </summary>
	private void bind()
	{
		try
		{
			Exc_sql.Open();
			string strsql = "select * from YX_Matches";
			ChangHope_DB DB = new ChangHope_DB();
			DataSet ds = DB.Db_ds(strsql, "YX_Prodect");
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
		// The row id comes from the query string of the Edit URL, which is still on the page when
		// the form posts back.
		string ID = Request.QueryString["YX_MID"];
		string sql2 = "Update YX_Matches set YX_DowryType=@YX_DowryType,YX_Qdprice=@YX_Qdprice,YX_QdWeight=@YX_QdWeight,YX_XFDW=@YX_XFDW,YX_Content=@YX_Content where YX_ID=" + Convert.ToInt16(ID);

		Exc_sql.Open();
		SqlCommand cmd = new SqlCommand(sql2, Exc_sql.con);
		// The VarChar sizes cap what is sent: ADO.NET truncates longer text to 50 or 200
		// characters.
		cmd.Parameters.Add(new SqlParameter("@YX_DowryType", System.Data.SqlDbType.VarChar, 50));
		cmd.Parameters["@YX_DowryType"].Value = this.TextBox3.Text;
		cmd.Parameters.Add(new SqlParameter("@YX_Qdprice", System.Data.SqlDbType.Float));
		// Float parameters receive the raw box text, which is converted to a number when the
		// command runs, so text such as "abc" makes ExecuteNonQuery throw.
		cmd.Parameters["@YX_Qdprice"].Value = this.TextBox2.Text;
		cmd.Parameters.Add(new SqlParameter("@YX_QdWeight", System.Data.SqlDbType.Float));
		cmd.Parameters["@YX_QdWeight"].Value = this.TextBox1.Text;
		cmd.Parameters.Add(new SqlParameter("@YX_XFDW", System.Data.SqlDbType.Float));
		cmd.Parameters["@YX_XFDW"].Value = this.TextBox5.Text;
		cmd.Parameters.Add(new SqlParameter("@YX_Content", System.Data.SqlDbType.VarChar, 200));
		cmd.Parameters["@YX_Content"].Value = this.TextBox11.Text;
		cmd.ExecuteNonQuery();
		Exc_sql.Close();
		ChangeHope_fc.Show_Msg("操作成功！", "YX_Matches.aspx");
	}
	/// <summary>
	/// Inserts a new row from the add panel's boxes (TextBox4, 6, 7, 8 and 9); YX_ID is not in the
	/// column list.
	/// </summary>
	protected void Button2_Click1(object sender, EventArgs e)
	{
		string ID = Request.QueryString["YX_MID"];
		string sql2 = "insert into YX_Matches (YX_DowryType,YX_Qdprice,YX_QdWeight,YX_XFDW,YX_Content) values (@YX_DowryType,@YX_Qdprice,@YX_QdWeight,@YX_XFDW,@YX_Content)";

		Exc_sql.Open();
		SqlCommand cmd = new SqlCommand(sql2, Exc_sql.con);
		cmd.Parameters.Add(new SqlParameter("@YX_DowryType", System.Data.SqlDbType.VarChar, 50));
		cmd.Parameters["@YX_DowryType"].Value = this.TextBox4.Text;
		cmd.Parameters.Add(new SqlParameter("@YX_Qdprice", System.Data.SqlDbType.Float));
		cmd.Parameters["@YX_Qdprice"].Value = this.TextBox6.Text;
		cmd.Parameters.Add(new SqlParameter("@YX_QdWeight", System.Data.SqlDbType.Float));
		cmd.Parameters["@YX_QdWeight"].Value = this.TextBox7.Text;
		cmd.Parameters.Add(new SqlParameter("@YX_XFDW", System.Data.SqlDbType.Float));
		cmd.Parameters["@YX_XFDW"].Value = this.TextBox8.Text;
		cmd.Parameters.Add(new SqlParameter("@YX_Content", System.Data.SqlDbType.VarChar, 200));
		cmd.Parameters["@YX_Content"].Value = this.TextBox9.Text;
		cmd.ExecuteNonQuery();
		Exc_sql.Close();
		ChangeHope_fc.Show_Msg("操作成功！", "YX_Matches.aspx");
	}
	}
