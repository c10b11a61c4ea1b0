/*
 * Edits one existing news item whose id comes from `YX_MID`. On the first request the item is
 * loaded with `ChangeHopeNews.retNews`, and its 0/1 flags become checkbox states. `Button1_Click`
 * turns the checkboxes back into 0/1 flags and takes the category and content from posted form
 * fields. It then stamps the current time, saves through `updatenews` and shows a success message
 * linking to `YX_News.aspx`.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ChangeHope;

public class Admin_news_YX_EditNews : System.Web.UI.Page
{
	protected HtmlHead Head1;
	protected Admin_YX_NewsList news;
	protected TextBox CH2;
	protected RequiredFieldValidator RequiredFieldValidator1;
	protected HtmlInputCheckBox CH14;
	protected HtmlInputCheckBox CH16;
	protected HtmlInputCheckBox CH15;
	protected HtmlInputCheckBox Checkbox2;
	protected HtmlInputText imgUrl;
	protected HtmlTextArea content1;
	protected CheckBox CheckBox1;
	protected Button Button1;
	protected Admin_Admin_Btm raltafen;
	protected Panel Panel1;
	protected HtmlForm form1;

	protected void Page_Load(object sender, EventArgs e)
	{
		string news_id = Request.QueryString["YX_MID"];
		// Runs on every request, postbacks included, before the id is converted.
		ChangeHope_fc.Check_num(news_id);
		if (!IsPostBack)
		{
			ChangeHopeNews p = new ChangeHopeNews();
			p.retNews(Convert.ToInt16(news_id));
			// Preselects the item's current category in the category selector control.
			news.SelectID = p.YXnewsclass;
			CH2.Text = p.YXnestitle;
			// Each stored flag equal to 1 checks its box; any other value leaves it unchecked.
			if (p.YXStat1 == 1)
			{
				CH14.Checked = true;
			}
			else
			{
				CH14.Checked = false;
			}
			if (p.YXStat2 == 1)
			{
				CH16.Checked = true;
			}
			else
			{
				CH16.Checked = false;
			}
			if (p.YXStat3 == 1)
			{
				CH15.Checked = true;
			}
			else
			{
				CH15.Checked = false;
			}
			if (p.YXShowPic == 1)
			{
				Checkbox2.Checked = true;
			}
			else
			{
				Checkbox2.Checked = false;
			}
			imgUrl.Value = p.YXPicUrl;
			content1.Value = p.YXContent1;
			if (p.YXNewsSH == 1)
			{
				CheckBox1.Checked = true;
			}
			else
			{
				CheckBox1.Checked = false;
			}
		}
	}
	protected void Button1_Click(object sender, EventArgs e)
	{
		string news_mid = Request.QueryString["YX_MID"];
		int YXNewsSH = 0;
		int Stat1 = 0;
		int Stat3 = 0;
		int Stat2 = 0;
		int ShowPic = 0;
		if (CH14.Checked == true)
		{
			Stat1 = 1;
		}
		if (CH16.Checked == true)
		{
			Stat2 = 1;
		}
		if (CH15.Checked == true)
		{
			Stat3 = 1;
		}
		if (Checkbox2.Checked == true)
		{
			ShowPic = 1;
		}
		else
		{
			ShowPic = 0;
		}
		if (CheckBox1.Checked == true)
		{
			YXNewsSH = 1;
		}
		else
		{
			YXNewsSH = 0;
		}
		ChangeHopeNews p = new ChangeHopeNews();
		p.YXnestitle = CH2.Text;
		// The category comes from the posted `classroot` field; `short.Parse` throws if it is
		// missing or not numeric.
		p.YXnewsclass = short.Parse(Request.Form["classroot"]);
		p.YXNewsSH = YXNewsSH;
		p.YXPicUrl = imgUrl.Value;
		p.YXShowPic = ShowPic;
		p.YXStat1 = Stat1;
		p.YXStat2 = Stat2;
		p.YXStat3 = Stat3;
		// Content is read from the raw posted `content1` value, not from the control's `Value`
		// property.
		p.YXContent1 = Request.Form["content1"];
		// The add time is reset to now on every save, so editing changes the item's timestamp.
		p.YXAddtime = DateTime.Now;
		p.updatenews(Convert.ToInt16(news_mid));
		ChangeHope_fc.Show_Msg("操作成功！", "YX_News.aspx?YX_FS=Admin");
	}
}
