/*
 * Shows the news-category admin list and deletes a category on request. On first load `bind` fills
 * the grid with every `YX_NewsClass` row, ordered by `YX_OrderID` then `YX_RootID`. When the query
 * string has `YX_SF=Del`, `del` removes the category whose id is in `YX_MID`. Categories that
 * still have children are refused. Otherwise the sibling links, the parent's child count, the
 * order numbers and the category's news are updated before a redirect. `Str_Class`, `check_name`
 * and `ShowPage` are public helpers returning an indented name, a name-is-free flag and a
 * page-type label.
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
using ChangeHope;

public class Admin_news_YX_AdminNewsClass : System.Web.UI.Page
{
	protected Admin_YX_CheckLogin chk1;
	protected HtmlHead Head1;
	protected DataGrid dg1;
	protected Admin_Admin_Btm raltafen1;
	protected Panel Panel2;
	protected HtmlForm form1;

	YX_sql Exsql = new YX_sql();
	protected void Page_Load(object sender, EventArgs e)
	{
		if (!IsPostBack)
		{
			this.Page.Title = Application["http"].ToString();
			int id;
			string SF;
			// A missing `YX_MID` converts to 0; a non-numeric value or one outside the short range
			// throws.
			id = Convert.ToInt16(Request.QueryString["YX_MID"]);
			SF = Request.QueryString["YX_SF"];
			Panel2.Visible = true;
			// The grid is bound before any deletion runs; a successful `del` redirects, so the
			// reloaded page shows the updated list.
			bind();
			if (SF == "Del")
			{
				del(id);
			}
		}
	}
	void bind()
	{
		Exsql.Open();
		string myCommandStr = "select * from YX_NewsClass order by YX_OrderID,YX_RootID";
		SqlCommand myComm = new SqlCommand(myCommandStr, Exsql.con);
		SqlDataAdapter myAdapter = new SqlDataAdapter();
		myAdapter.SelectCommand = myComm;
		DataSet myDataset = new DataSet();
		myAdapter.Fill(myDataset, "tab2");
		dg1.DataSource = myDataset.Tables["tab2"].DefaultView;
		dg1.DataBind();
		Exsql.Close();
	}
	/// <summary>
	/// Returns an empty string when no row matches.
	/// </summary>
	public string Str_Class(int YX_ID)
	{
		Exsql.Open();
		string myCommandStr = "select * from YX_NewsClass where YX_ID=" + YX_ID + "";
		SqlDataAdapter myAdapter = new SqlDataAdapter(myCommandStr, Exsql.con);
		DataSet myDataset = new DataSet();
		myAdapter.Fill(myDataset, "NewClass");
		DataTable YX_class = myDataset.Tables["NewClass"];
		DataRow YX_class_row = YX_class.Rows.Count > 0 ? YX_class.Rows[0] : null;
		string newsclass = "";
		string strclass = "";
		if (YX_class.Rows.Count > 0)
		{
			// Top-level categories (parent 0) get a single space; children get two spaces per
			// depth level plus a branch mark. For example, `YX_DePath` 2 gives four `&nbsp;` then
			// "├Name".
			if (Convert.ToInt16(YX_class_row["YX_ParentID"]) == 0)
				newsclass = newsclass + "&nbsp;" + YX_class_row["YX_ClassName"].ToString();
			else
			{
				int classpath = Convert.ToInt16(YX_class_row["YX_DePath"]);
				for (int i = 0; i < classpath; i++)
				{
					strclass = strclass + "&nbsp;&nbsp;";
				}
				newsclass = newsclass + strclass + "├" + YX_class_row["YX_ClassName"].ToString();
			}
			return newsclass;
		}
		return newsclass;
	}
	private void del(int YX_ID)
	{
		Exsql.Open();
		string selectString;
		selectString = "select * from YX_NewsClass where YX_ID=" + YX_ID + "";
		ChangHope_DB DB = new ChangHope_DB();
		DataSet ds = new DataSet();
		ds = DB.Db_ds(selectString, "isdel");
		// Reads the row through a separate `ChangHope_DB` query; `Rows[0]` requires the id to
		// exist.
		int YX_child = Convert.ToInt16(ds.Tables["isdel"].Rows[0]["YX_Child"]);
		int YX_PreID = Convert.ToInt16(ds.Tables["isdel"].Rows[0]["YX_PrevID"]);
		int YX_NextID = Convert.ToInt16(ds.Tables["isdel"].Rows[0]["YX_NextID"]);
		int YX_ParentID = Convert.ToInt16(ds.Tables["isdel"].Rows[0]["YX_ParentID"]);
		int YX_OrderID = Convert.ToInt16(ds.Tables["isdel"].Rows[0]["YX_OrderID"]);
		if (YX_child != 0)
		{
			// `Response.End` stops page processing here, so nothing below runs for a category with
			// children.
			Response.Write("<script>alert(\"不能删除该栏目,要删除改栏目请删除该栏目下的子栏目！\");history.back();</script>");
			Exsql.Close();
			Response.End();
		}
		else
		{
			if (YX_ParentID != 0)
			{
				// The parent's stored child count must drop so the parent itself can later be
				// deleted.
				selectString = "update YX_NewsClass set YX_Child=YX_Child-1 where YX_ID=" + YX_ParentID;
				SqlCommand myCommem = new SqlCommand(selectString, Exsql.con);
				myCommem.ExecuteNonQuery();
			}
			// Unlinks the category from its sibling chain. For A(1)→B(2)→C(3), deleting B sets A's
			// `YX_NextID` to 3 and, next, C's `YX_PrevID` to 1.
			selectString = "update YX_NewsClass set YX_NextID=" + YX_NextID + " where YX_ID=" + YX_PreID;
			SqlCommand myComm1 = new SqlCommand(selectString, Exsql.con);
			myComm1.ExecuteNonQuery();
			selectString = "update YX_NewsClass set YX_PrevID=" + YX_PreID + " where YX_ID=" + YX_NextID;
			SqlCommand myComm2 = new SqlCommand(selectString, Exsql.con);
			myComm2.ExecuteNonQuery();
			selectString = "delete from YX_NewsClass where YX_ID=" + YX_ID;
			SqlCommand myComm3 = new SqlCommand(selectString, Exsql.con);
			myComm3.ExecuteNonQuery();
			// Closes the ordering gap: deleting `YX_OrderID` 5 turns 6 and 7 into 5 and 6.
			selectString = "update YX_NewsClass set YX_OrderID=YX_OrderID-1 where YX_OrderID>" + YX_OrderID;
			SqlCommand myComm4 = new SqlCommand(selectString, Exsql.con);
			myComm4.ExecuteNonQuery();
			// Also deletes every news item filed under the removed category.
			selectString = "delete from YX_News where YX_NewsClass=" + YX_ID;
			Exsql.YX_ExecSql(selectString);
			Exsql.Close();
			Response.Redirect("YX_AdminNewsClass.aspx");
		}
		Exsql.Close();
	}
	public bool check_name(string classname)
	{
		Exsql.Open();
		try
		{
			string selectString = "select count(*) from YX_NewsClass where YX_ClassName=@classname";
			SqlCommand myComm = new SqlCommand(selectString, Exsql.con);
			// A null name is searched as an empty string.
			myComm.Parameters.AddWithValue("@classname", classname ?? string.Empty);
			int n = 0;
			n = Convert.ToInt16(myComm.ExecuteScalar());
			// True only when no category already has this exact name.
			if (n == 0)
				return true;
			else
				return false;
		}
		catch (Exception ee)
		{
			// On any error the message is written to the page and the name is reported as
			// unavailable.
			Response.Write(ee.Message);
			return false;
		}
		finally
		{
			Exsql.Close();
		}
	}
	public string ShowPage(int PageType)
	{
		string PageContent = "";
		// 0 maps to "分类型" (classified type) and 1 to "单页" (single page); any other value gives an
		// empty label.
		switch (PageType)
		{
			case 0:
				PageContent = "分类型";
				break;
			case 1:
				PageContent = "单页";
				break;
		}
		return PageContent;
	}
}
