/*
 * Checks the article channel's pages under Article/ against rows that each test seeds itself. Seed
 * tags every title and class name with six random hex characters, so tests that share one database
 * only match their own rows. Links reduces a page to its article links, and the asserts compare
 * those lists, or HTML fragments, with the seeded ids. Two tests change shared data (an article
 * id, the site's template) and undo the change in a finally block, so later tests see the usual
 * state.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Shop.Tests;

/// <summary>The article channel's front pages (RALTAFEN.Pages) in the channel's folder Article/, filled by ArticleCMS.</summary>
[Collection("shop")]
public class ArticleChannelTests(ShopFixture shop)
{
    /// <summary>Two classes of channel 2 and four articles: three reviewed (the first recommended), one not reviewed.</summary>
    sealed record Seeded(string Tag, int Tech, int Life, int Phone, int Pc, int Health, int Draft);

    /// <summary>
    /// The articles are inserted in the order phone, pc, health, draft, and the newest-first lists
    /// expect that order reversed. The last two values are YX_NewsSH and YX_Stat1: 1,1 for phone
    /// (reviewed and recommended), 1,0 for pc and health, and 0,1 for the draft, which is
    /// recommended but not reviewed.
    /// </summary>
    Seeded Seed()
    {
        var t = Guid.NewGuid().ToString("N")[..6];
        const string a = "YX_NewsTitle,YX_Content,YX_NewsClass,YX_ChannelID,YX_NewsSH,YX_Stat1";
        int tech = shop.Insert("YX_Article_CMSClass", "YX_ClassName,YX_ChannelClass", $"N'科技{t}',2");
        int life = shop.Insert("YX_Article_CMSClass", "YX_ClassName,YX_ChannelClass", $"N'生活{t}',2");
        return new Seeded(t, tech, life,
            shop.Insert("YX_CMSArticle", a, $"N'手机{t}',N'<p>新手机</p>',{tech},2,1,1"),
            shop.Insert("YX_CMSArticle", a, $"N'电脑{t}',N'<p>选电脑</p>',{tech},2,1,0"),
            shop.Insert("YX_CMSArticle", a, $"N'养生{t}',N'<p>多喝水</p>',{life},2,1,0"),
            shop.Insert("YX_CMSArticle", a, $"N'草稿{t}',N'<p>未审</p>',{tech},2,0,1"));
    }

    /// <summary>The article links of a page's lists, as "Id=n title".</summary>
    static List<string> Links(string html) =>
        Regex.Matches(html, @"/Article/ArticleContent\.aspx\?Id=(\d+)"">([^<]*)</a>").Select(m => $"Id={m.Groups[1].Value} {m.Groups[2].Value}").ToList();

    [Fact]
    public async Task ChannelHomeShowsTheClassesTheNewestAndTheRecommendedArticles()
    {
        var s = Seed();
        var html = await shop.NewBrowser().Get("Article/");
        Assert.Contains($"/Article/ArticleList.aspx?ClassId={s.Tech}\">科技{s.Tag}</a>", html);
        Assert.Contains($"/Article/ArticleList.aspx?ClassId={s.Life}\">生活{s.Tag}</a>", html);
        // The newest list is the text between the "最新文章" heading and the recommended heading. Only
        // its first three links are compared, because articles from other tests can follow these
        // three.
        var newest = html[html.IndexOf("最新文章")..html.IndexOf("<h3>推荐文章")];
        Assert.Equal(new[] { $"Id={s.Health} 养生{s.Tag}", $"Id={s.Pc} 电脑{s.Tag}", $"Id={s.Phone} 手机{s.Tag}" }, Links(newest).Take(3));
        // The first recommended link is phone. The draft also has YX_Stat1=1, but it must not show
        // anywhere on the page because it is not reviewed.
        Assert.Equal($"Id={s.Phone} 手机{s.Tag}", Links(html[html.IndexOf("<h3>推荐文章")..]).First());
        Assert.DoesNotContain("草稿" + s.Tag, html);
        Assert.Contains("<title>网上商城</title>", html);
        // No "{$" or "{#" left in the page means every template tag was replaced.
        Assert.DoesNotContain("{$", html);
        Assert.DoesNotContain("{#", html);
    }

    [Fact]
    public async Task ClassListShowsTheClassNameAndItsReviewedArticles()
    {
        var s = Seed();
        var html = await shop.NewBrowser().Get($"Article/ArticleList.aspx?Flag=1&ClassId={s.Tech}");
        Assert.Contains($"<h3>文章列表【科技{s.Tag}】</h3>", html);
        // Equal on the whole page means the tech class shows only pc and phone, newest first, with
        // the draft left out.
        Assert.Equal(new[] { $"Id={s.Pc} 电脑{s.Tag}", $"Id={s.Phone} 手机{s.Tag}" }, Links(html));
    }

    [Fact]
    public async Task ClassListOfANumberThatIsNoClassHasNoClassNameAndOtherValuesAreRefused()
    {
        // 987654 is taken to be no class id: the heading has no class name in brackets, and the
        // list shows its empty message. A value that is not a number gives the alert script alone
        // as the whole response.
        var html = await shop.NewBrowser().Get("Article/ArticleList.aspx?ClassId=987654");
        Assert.Contains("<h3>文章列表</h3>", html);
        Assert.Contains("<li>暂无文章</li>", html);
        Assert.Equal("<script>alert('参数错误！');history.back();</script>", await shop.NewBrowser().Get("Article/ArticleList.aspx?ClassId=x"));
    }

    [Fact]
    public async Task ArticlePageShowsTheArticleAndCountsEachVisit()
    {
        var s = Seed();
        var b = shop.NewBrowser();
        var html = await b.Get($"Article/ArticleContent.aspx?Id={s.Pc}");
        Assert.Contains($"<h2>电脑{s.Tag}</h2>", html);
        Assert.Contains("<div><p>选电脑</p></div>", html);
        Assert.DoesNotContain("{$", html);   // the static pages' class and previous/next tags
        // The count is shown before it is raised. The first visit shows 0 and stores 1, the second
        // shows 1 and stores 2, and the database check expects 2.
        Assert.Contains("阅读：0次", html);
        Assert.Contains("阅读：1次", await b.Get($"Article/ArticleContent.aspx?Id={s.Pc}"));
        Assert.Equal(2, Convert.ToInt32(shop.Scalar($"select YX_ViewNum from YX_CMSArticle where YX_ID={s.Pc}")));
    }

    [Fact]
    public async Task ArticlePageShowsAnArticleWhoseIdIsPast32767()
    {
        var s = Seed();
        // 40000 plus the seeded id is beyond the largest Int16 value of 32767. The page must still
        // find the article and count the visit. The finally block restores the seeded id.
        int big = 40000 + s.Pc;
        shop.Exec($"update YX_CMSArticle set YX_ID={big} where YX_ID={s.Pc}");
        try
        {
            Assert.Contains($"<h2>电脑{s.Tag}</h2>", await shop.NewBrowser().Get($"Article/ArticleContent.aspx?Id={big}"));
            Assert.Equal(1, Convert.ToInt32(shop.Scalar($"select YX_ViewNum from YX_CMSArticle where YX_ID={big}")));
        }
        finally { shop.Exec($"update YX_CMSArticle set YX_ID={s.Pc} where YX_ID={big}"); }
    }

    [Fact]
    public async Task ArticlePageByClassShowsTheClassFirstArticleAndCountsNothing()
    {
        var s = Seed();
        // Only the health article is in the life class, so it is the one shown. Its view count
        // stays 0 when the page is opened by ClassId.
        var html = await shop.NewBrowser().Get($"Article/ArticleContent.aspx?ClassId={s.Life}");
        Assert.Contains($"<h2>养生{s.Tag}</h2>", html);
        Assert.Equal(0, Convert.ToInt32(shop.Scalar($"select YX_ViewNum from YX_CMSArticle where YX_ID={s.Health}")));
    }

    [Fact]
    public async Task RecommendedAndNotesPagesShowTheirTemplates()
    {
        var s = Seed();
        // The recommended page lists phone. It leaves out pc, which is not recommended, and the
        // draft, which is not reviewed.
        var tj = Links(await shop.NewBrowser().Get("Article/ArticleTJ.aspx"));
        Assert.Contains($"Id={s.Phone} 手机{s.Tag}", tj);
        Assert.DoesNotContain($"Id={s.Pc} 电脑{s.Tag}", tj);
        Assert.DoesNotContain($"Id={s.Draft} 草稿{s.Tag}", tj);
        var sm = await shop.NewBrowser().Get("Article/ArticleSM.aspx");
        Assert.Contains("<h3>网站说明</h3>", sm);
        Assert.Contains("<p>网上商城的文章频道", sm);
    }

    [Fact]
    public async Task SearchFindsReviewedArticlesByAWordOfTheirTitle()
    {
        var s = Seed();
        var b = shop.NewBrowser();
        Assert.Contains("action=\"http://127.0.0.1:8080/Article/Search.aspx\"", await b.Get("Article/"));
        // A search for the tagged title finds only phone. The draft's title finds nothing, and a
        // word with no match gives the not-found message quoting the key.
        Assert.Equal(new[] { $"Id={s.Phone} 手机{s.Tag}" }, Links(await b.Get($"Article/Search.aspx?key=手机{s.Tag}")));
        Assert.Empty(Links(await b.Get($"Article/Search.aspx?key=草稿{s.Tag}")));
        Assert.Contains($"没有找到与“无此{s.Tag}”相关的文章", await b.Get($"Article/Search.aspx?key=无此{s.Tag}"));
    }

    [Fact]
    public async Task ArticleLabelsAndTagsAlsoFillShopPages()
    {
        var s = Seed();
        // All of template 2's models are replaced by one HelpCenter model whose content is three
        // tags joined by "|". The doubled braces in the interpolated string yield single braces.
        // The site is switched to template 2 only for the request and set back to 1 in finally.
        shop.Exec("delete from YX_SitModel where YX_TempID=2");
        shop.Exec($"insert into YX_SitModel (YX_TempID,YX_ChannelID,YX_ModelName,YX_ModelContent) values (2,1,'HelpCenter',N'{{$Article_Nav$}}|{{#Hope_ArticleList*{s.Life},5,30#}}|{{#Hope_ArticleTj*1#}}')");
        shop.Exec("update YX_WebInfo set YX_TempID=2");
        string html;
        try { html = await shop.NewBrowser().Get("Help.aspx"); }
        finally { shop.Exec("update YX_WebInfo set YX_TempID=1"); }
        // The page starts with the nav label's output, so Help.aspx renders the template content
        // alone. The list tag for the life class gives only the health link, and the recommended
        // tag with one argument is replaced by a message about a wrong argument count.
        Assert.StartsWith("<div id=\"articlenav\"><a href=\"http://127.0.0.1:8080/Article/index.aspx\">", html);
        Assert.Equal(new[] { $"Id={s.Health} 养生{s.Tag}" }, Links(html));
        Assert.Contains("|可能是你Hope_ArticleTj*1标签的参数个数不对", html);
    }
}
