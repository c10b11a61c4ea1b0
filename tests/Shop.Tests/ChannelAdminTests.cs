/*
 * Drives the admin pages of article channel 2 through a browser from the shared fixture and checks
 * each change both in the database and on the public channel pages. Helpers open a page and post
 * its form, follow a link picked out of the HTML by a regex, or write text back through a
 * parameterised SQL command. Names carry the random suffix T so rows from earlier runs do not
 * match. Tests that change shared settings, templates or labels restore them in a finally block.
 */
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Shop.Tests;

/// <summary>The admin menu's channel pages (article classes and articles, channel, templates, template sets, custom tags) for the article channel 2.</summary>
[Collection("shop")]
public class ChannelAdminTests(ShopFixture shop)
{
    /// <summary>
    /// Six hex digits from a new GUID, fixed for the whole class run and appended to every class,
    /// article, set and label name, so lookups by name find only this run's rows.
    /// </summary>
    static readonly string T = Guid.NewGuid().ToString("N")[..6];

    /// <summary>Opens a page and submits its form with the given fields.</summary>
    async Task<(Browser, string)> Submit(string url, Dictionary<string, string> fields)
    {
        // A new browser for each call, handed back so the caller can keep navigating from the
        // result page; the page is loaded first because Submit posts the form of the current page.
        var b = shop.NewBrowser();
        await b.Get(url);
        return (b, await b.Submit(fields));
    }

    /// <summary>Opens the first link of the current page whose row or text matches pattern (the link's href is its group 1).</summary>
    static async Task<string> Click(Browser b, string pattern) =>
        await b.Get(new Uri(b.Current, WebUtility.HtmlDecode(Regex.Match(b.Html, pattern, RegexOptions.Singleline).Groups[1].Value)).ToString());

    void SetText(string sql, string text)
    {
        using var con = new SqlConnection(shop.ConnectionString);
        con.Open();
        var cmd = new SqlCommand(sql, con);
        cmd.Parameters.AddWithValue("@t", text);
        cmd.ExecuteNonQuery();
    }

    [Fact]
    public async Task AClassIsAddedListedAndDeletedWithItsArticles()
    {
        // Adding a class must return the success message; its id is then found by its unique name
        // within channel 2.
        var (b, html) = await Submit("Admin/channel/add.aspx?action=add&ChannelID=2", new() { ["ClassName"] = "删" + T, ["Button1"] = "添加" });
        Assert.Contains("操作成功", html);
        int id = Convert.ToInt32(shop.Scalar($"select YX_ID from YX_Article_CMSClass where YX_ClassName=N'删{T}' and YX_ChannelClass=2"));
        // One article goes into the class so the test can see the delete take the class's articles
        // with it.
        shop.Insert("YX_CMSArticle", "YX_NewsTitle,YX_NewsClass,YX_ChannelID", $"N'x',{id},2");
        await b.Get("Admin/channel/add.aspx?ChannelID=2");
        // Follows the first link in the class's row (id cell, then name cell); the page it returns
        // must no longer list the class.
        Assert.DoesNotContain($"删{T}", await Click(b, $@"<td>{id}</td><td>删{T}</td><td>\s*<a href=""([^""]*)"""));
        Assert.Equal(0, Convert.ToInt32(shop.Scalar($"select count(*) from YX_CMSArticle where YX_NewsClass={id}")));
    }

    [Fact]
    public async Task ArticlesAddedThroughTheAdminShowOnTheChannelAndStaticPages()
    {
        // A fresh class, so the article query below sees only this test's two articles.
        await Submit("Admin/channel/add.aspx?action=add&ChannelID=2", new() { ["ClassName"] = "类" + T, ["Button1"] = "添加" });
        int cls = Convert.ToInt32(shop.Scalar($"select YX_ID from YX_Article_CMSClass where YX_ClassName=N'类{T}'"));
        // Adds one article with CH14 set to on and one with null for it; the recommended page
        // below must list only the first.
        foreach (var (title, tj) in new[] { ("荐" + T, "on"), ("常" + T, null) })
            Assert.Contains("添加文章成功", (await Submit("Admin/channel/YX_News.aspx?ChannelID=2",
                new() { ["CH2"] = title, ["classroot"] = cls.ToString(), ["content1"] = $"<p>{title}正文</p>", ["CH14"] = tj, ["Button1"] = "添加" })).Item2);
        // Ordering by YX_ID makes ids[0] the first article added (荐) and ids[1] the second (常);
        // only rows with YX_NewsSH=1 and default_html=0 are taken.
        var ids = shop.Rows($"select YX_ID from YX_CMSArticle where YX_NewsClass={cls} and YX_NewsSH=1 and default_html=0 order by YX_ID").Select(r => r[0].ToString()).ToArray();
        // The href and anchor text that public pages use to link an article.
        string Link(string id, string title) => $"/Article/ArticleContent.aspx?Id={id}\">{title}</a>";
        var b = shop.NewBrowser();
        // Whitespace is stripped so the order check spans line breaks: the admin list must show
        // the later article 常 before 荐.
        Assert.Matches($"常{T}.*荐{T}", Regex.Replace(await b.Get("Admin/channel/YX_News.aspx?YX_FS=Admin&ChannelID=2"), @"\s+", ""));
        var home = await b.Get("Article/");
        Assert.Contains($"ArticleList.aspx?ClassId={cls}\">类{T}</a>", home);
        Assert.Contains(Link(ids[1], "常" + T), home);
        Assert.Contains(Link(ids[0], "荐" + T), await b.Get($"Article/ArticleList.aspx?ClassId={cls}"));
        Assert.Contains($"<p>常{T}正文</p>", await b.Get($"Article/ArticleContent.aspx?Id={ids[1]}"));
        // The recommended page must list the CH14 article and not the other one.
        var tjPage = await b.Get("Article/ArticleTJ.aspx");
        Assert.Contains(Link(ids[0], "荐" + T), tjPage);
        Assert.DoesNotContain("常" + T, tjPage);
        Assert.Contains(Link(ids[1], "常" + T), await b.Get($"Article/Search.aspx?key=常{T}"));
        // Generating all static pages of channel 2 must write exactly one .htm file under web/Html
        // holding the first article's body.
        await b.Get("Admin/YX_GetNewsHtml.aspx?ChannelID=2&actionstring=all");
        Assert.Single(Directory.GetFiles(Path.Combine(shop.Root, "web", "Html"), "*.htm"), f => File.ReadAllText(f).Contains($"<p>荐{T}正文</p>"));
        await b.Get("Admin/channel/YX_News.aspx?YX_FS=Admin&ChannelID=2");
        // Follows the YX_FS=Del link in the second article's row; the page it leads to must no
        // longer show that article.
        Assert.DoesNotContain("常" + T, await Click(b, $@"<td>{ids[1]}</td>.*?<a href=""([^""]*YX_FS=Del[^""]*)"""));
    }

    [Fact]
    public async Task ChannelNameAndFolderAreSaved()
    {
        // The folder starts as Article, the value the finally block puts back.
        Assert.Contains("value=\"Article\"", await shop.NewBrowser().Get("Admin/channel/YX_EditChannel.aspx?YX_ID=2"));
        try
        {
            await Submit("Admin/channel/YX_EditChannel.aspx?YX_ID=2", new() { ["YX_ChannelName"] = "资讯", ["YX_ChannelDir"] = "News2", ["Button1"] = "保存" });
            // Both fields are read back from the channel row; the finally block restores the
            // original name and folder so other tests still find the channel under Article/.
            Assert.Equal(new object[] { "资讯", "News2" }, shop.Rows("select YX_ChannelName,YX_ChannelDir from YX_Channel where YX_ID=2")[0]);
        }
        finally { shop.Exec("update YX_Channel set YX_ChannelName=N'文章',YX_ChannelDir=N'Article' where YX_ID=2"); }
    }

    [Fact]
    public async Task ATemplateSavedThroughTheAdminChangesTheChannelHome()
    {
        var b = shop.NewBrowser();
        // Template lists are per channel: ShowProduct is listed for channel 1 and must not appear
        // in channel 2's list.
        Assert.Contains("<td>ShowProduct</td>", await b.Get("Admin/product/YX_Admin_SitModel.aspx?ChannelID=1"));
        await b.Get("Admin/channel/YX_Admin_SitModel.aspx?ChannelID=2");
        Assert.DoesNotContain("<td>ShowProduct</td>", b.Html);
        // Opens the edit form of channel 2's index template.
        var form = await Click(b, @"<td>index</td><td><a href=""([^""]*)""");
        // Takes the textarea text, dropping one leading line break, and HTML-decodes it so the
        // same text can be posted back and later restored.
        var old = WebUtility.HtmlDecode(Regex.Match(form, @"<textarea[^>]*>\r?\n?(.*?)</textarea>", RegexOptions.Singleline).Groups[1].Value);
        Assert.StartsWith("<html>", old);
        // The original index text is written back for template set 1 of channel 2 whatever the
        // outcome.
        try
        {
            // Posts the template with its category heading swapped for a unique one; the channel
            // home must show it at once.
            Assert.Contains("操作成功", await b.Submit(new Dictionary<string, string> { ["YX_ModelContent"] = old.Replace("<h3>文章分类</h3>", $"<h3>模板{T}</h3>"), ["Button1"] = "保存" }));
            Assert.Contains($"<h3>模板{T}</h3>", await b.Get("Article/"));
        }
        finally { SetText("update YX_SitModel set YX_ModelContent=@t where YX_TempID=1 and YX_ChannelID=2 and YX_ModelName='index'", old); }
    }

    [Fact]
    public async Task ATemplateSetIsAddedAndChosenForTheSite()
    {
        // Adds a template set that points at the default skin folder; its id is then looked up by
        // its unique name.
        var (b, _) = await Submit("Admin/YX_SitModel/YX_Module.aspx?ChannelID=2", new() { ["YX_TempName"] = "套" + T, ["YX_SkinDir"] = "Skin/Default/", ["Button1"] = "添加" });
        int id = Convert.ToInt32(shop.Scalar($"select YX_ID from YX_Template where YX_TempName=N'套{T}'"));
        await b.Get("Admin/YX_SitModel/YX_Module.aspx?ChannelID=2");
        // YX_TempID is set back to 1 afterwards so later tests run against the first set.
        try
        {
            // Follows the first link in the set's row; YX_WebInfo.YX_TempID must then hold the
            // set's id, and the row must show it as in use.
            await Click(b, $@"<td>套{T}</td><td>Skin/Default/</td><td><a href=""([^""]*)""");
            Assert.Equal(id, Convert.ToInt32(shop.Scalar("select YX_TempID from YX_WebInfo")));
            Assert.Matches($"<td>套{T}</td><td>Skin/Default/</td><td><b>当前使用</b>", await b.Get("Admin/YX_SitModel/YX_Module.aspx?ChannelID=2"));
            Assert.Contains("<td>ShowProduct</td>", await b.Get("Admin/product/YX_Admin_SitModel.aspx?ChannelID=1"));   // a copy of the set in use
            // The site home still renders under the new set.
            Assert.Contains("<title>网上商城</title>", await b.Get("Default.aspx"));
        }
        finally { shop.Exec("update YX_WebInfo set YX_TempID=1"); }
    }

    [Fact]
    public async Task CustomTagsAreAddedEditedIntoTheChannelHomeAndDeleted()
    {
        // Adds a label to channel 2 and checks that it is stored with channel id 2.
        var (b, _) = await Submit("Admin/YX_SitModel/YX_Amin_CMS.aspx?YX_FS=Admin&ChannelID=2", new() { ["YX_LabelName"] = "标" + T, ["YX_LabelContent"] = "x", ["Button1"] = "添加" });
        Assert.Equal(2, Convert.ToInt32(shop.Scalar($"select YX_ChannelID from YX_Label where YX_LabelName=N'标{T}'")));
        await b.Get("Admin/YX_SitModel/YX_Amin_CMS.aspx?YX_FS=Admin&ChannelID=2");
        // The current Article_Nav content is kept so the finally block can restore it.
        var old = shop.Scalar("select YX_LabelContent from YX_Label where YX_LabelName='Article_Nav'").ToString();
        try
        {
            // Opens the edit link in the {$Article_Nav$} row and saves new content, which the
            // channel home must then show.
            await Click(b, @"\{\$Article_Nav\$\}</td><td>\s*<a href=""([^""]*)""");
            await b.Submit(new Dictionary<string, string> { ["YX_LabelContent"] = $"<p>导航{T}</p>", ["Button1"] = "修改" });
            Assert.Contains($"<p>导航{T}</p>", await b.Get("Article/"));
        }
        finally { SetText("update YX_Label set YX_LabelContent=@t where YX_LabelName='Article_Nav'", old); }
        await b.Get("Admin/YX_SitModel/YX_Amin_CMS.aspx?YX_FS=Admin&ChannelID=2");
        // In the interpolated pattern }} is a literal brace, so the regex finds the row that shows
        // the new label's tag and follows the YX_FS=Del link after it; the result must no longer
        // list the label.
        Assert.DoesNotContain("标" + T, await Click(b, $@"标{T}\$\}}</td><td>.*?<a href=""([^""]*YX_FS=Del[^""]*)"""));
    }

    [Fact]
    public async Task EveryChannelMenuLinkOpens()
    {
        var b = shop.NewBrowser();
        // Each admin menu page must answer 200 OK with a complete form.
        foreach (var url in new[] { "channel/add.aspx?action=add&ChannelID=2", "channel/add.aspx?ChannelID=2", "channel/YX_News.aspx?ChannelID=2",
            "channel/YX_News.aspx?YX_FS=Admin&ChannelID=2", "channel/YX_EditChannel.aspx?YX_ID=2", "channel/YX_Admin_SitModel.aspx?ChannelID=2",
            "product/YX_Admin_SitModel.aspx?ChannelID=1", "YX_SitModel/YX_Module.aspx?ChannelID=1", "YX_SitModel/YX_Amin_CMS.aspx?YX_FS=Admin&ChannelID=1" })
        {
            Assert.Contains("</form>", await b.Get("Admin/" + url));
            Assert.Equal(HttpStatusCode.OK, b.Status);
        }
        // The menu images must be served as real images: a JPEG starts with the bytes FF D8 and a
        // GIF with the ASCII text GIF.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, (await b.GetBytes("Admin/images/CMS.jpg"))[..2]);
        Assert.Equal("GIF"u8.ToArray(), (await b.GetBytes("Admin/images/dot.gif"))[..3]);
    }
}
