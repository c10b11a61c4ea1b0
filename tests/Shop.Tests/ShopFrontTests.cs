/*
 * Checks the front pages that fill a page template against one shared data set. Seed inserts
 * classes, products, news, gifts and a vote through ShopFixture.Once, so the first test that calls
 * it writes the rows and the later tests reuse the same ids. Each test fetches a page with a fresh
 * browser and runs NoTagLeft to catch template tags that were left unreplaced or an error page. It
 * then looks for links built by Pro or for the seeded text. HelpWithTemplate2 points the site at
 * template 2 with a chosen HelpCenter row and always switches it back to template 1 afterwards.
 */
using System.Net;
using Xunit;

namespace Shop.Tests;

/// <summary>The front pages that fill a page template (Default, ProClass, SearchKey, LiPin, Help,
/// HistoryProduct, Show_ModeNews) and the template engine's tag rules.</summary>
[Collection("shop")]
public class ShopFrontTests(ShopFixture shop)
{
    /// <summary>
    /// The keys the database gave the seeded rows. Tests build expected links from these, because
    /// the ids are not known until the rows are inserted.
    /// </summary>
    sealed record Ids(int Digital, int Phone, int Clothes, int Camera, int Mobile, int Shirt, int Hidden, int Notice, int Trade, int Vote);

    /// <summary>Two top classes and a child class, products (one off the shelf), two news classes with news, gifts and a vote.</summary>
    Task<Ids> Seed() => shop.Once("ShopFront", async () =>
    {
        // The same column list serves every product. The last value, YX_Veri, is 1 for products
        // that are on sale and 0 for the hidden one, which the home page and class page tests
        // expect to stay absent.
        const string pro = "YX_ProductName,YX_Class,YX_ProPrice,YX_Veri";
        // The phone class is a child of the digital class. This is what lets the class page test
        // show that the parent's page includes the child's products and that the child's page
        // leaves out the parent's products.
        int digital = await shop.AddClass(0, "前台数码");
        int phone = await shop.AddClass(digital, "前台手机");
        int clothes = await shop.AddClass(0, "前台服装");
        // The second word of each product name differs, so the search test can find exactly one
        // product by that word.
        int camera = shop.Insert("YX_Product", pro, $"N'前台相机 红色',{digital},1999,1");
        int mobile = shop.Insert("YX_Product", pro, $"N'前台手机 蓝色',{phone},2999,1");
        int shirt = shop.Insert("YX_Product", pro, $"N'前台衬衫 白色',{clothes},89,1");
        // This product sits in the child class but is off the shelf. No page may link to it.
        int hidden = shop.Insert("YX_Product", pro, $"N'前台下架 黑色',{phone},10,0");
        // There are two news classes. The news class page test shows only the news of the class it
        // is given.
        int notice = shop.Insert("YX_NewsClass", "YX_ClassName", "N'前台公告'");
        int trade = shop.Insert("YX_NewsClass", "YX_ClassName", "N'前台行业'");
        shop.Insert("YX_News", "YX_NewsTitle,YX_NewsClass,YX_NewsSH", $"N'前台开业公告',{notice},1");
        shop.Insert("YX_News", "YX_NewsTitle,YX_NewsClass,YX_NewsSH", $"N'前台行业动态',{trade},1");
        // The last news row has YX_NewsSH set to 0. The home page and the news class page tests
        // expect this row to stay hidden.
        shop.Insert("YX_News", "YX_NewsTitle,YX_NewsClass,YX_NewsSH", $"N'前台未审新闻',{notice},0");
        // The gift page test expects these values as table cells in the order name, 20, 150, 7.
        shop.Insert("YX_Lp", "YX_LpName,YX_LpPic,YX_LpPrie,YX_LpJF,YX_LpNum", "N'前台水杯','images/cup.gif',20,150,7");
        // The vote test expects YX_OkNum to be exactly 1 after a single vote. Only that test may
        // vote for this option.
        int vote = shop.Insert("YX_Inves", "YX_InvesName", "N'前台调查选项'");
        return new Ids(digital, phone, clothes, camera, mobile, shirt, hidden, notice, trade, vote);
    });

    /// <summary>
    /// Any leftover `{$` or `{#` means the template engine skipped a tag. The last check catches an
    /// ASP.NET error page.
    /// </summary>
    static void NoTagLeft(string html)
    {
        Assert.DoesNotContain("{$", html);
        Assert.DoesNotContain("{#", html);
        Assert.DoesNotContain("Server Error", html);
    }

    /// <summary>
    /// The closing quote stops a partial match. Without it, a check for id 12 would also match a
    /// link to id 120.
    /// </summary>
    static string Pro(int id) => "ShowProduct.aspx?YX_MID=" + id + "\"";

    [Fact]
    public async Task HomePageShowsClassesProductsNewsAndVote()
    {
        var s = await Seed();
        var html = await shop.NewBrowser().Get("Default.aspx");
        NoTagLeft(html);
        Assert.Contains("<title>网上商城</title>", html);
        Assert.Contains("Skin/Default/index.css", html);
        Assert.Contains($"ProClass.aspx?ClassID={s.Digital}\">前台数码", html);
        Assert.Contains($"ProClass.aspx?ClassID={s.Clothes}\">前台服装", html);
        Assert.DoesNotContain("前台手机</a></li>", html);   // a child class is not a top class
        Assert.Contains(Pro(s.Shirt), html);
        Assert.DoesNotContain(Pro(s.Hidden), html);
        Assert.Contains("前台开业公告", html);
        Assert.Contains("前台行业动态", html);
        Assert.DoesNotContain("前台未审新闻", html);
        Assert.Contains($"name=\"rad\" value=\"{s.Vote}\">前台调查选项", html);
        Assert.Contains(">很满意 (", html);   // the poll's first rows
    }

    [Fact]
    public async Task VoteIsCountedAndAVoteWithoutChoiceIsRefused()
    {
        var s = await Seed();
        var browser = shop.NewBrowser();
        // The form sends the chosen option as rad together with the DC button, as the home page's
        // poll form does.
        var html = await browser.Post("Default.aspx", new Dictionary<string, string> { ["rad"] = s.Vote.ToString(), ["DC"] = "投票" });
        Assert.Contains("感谢你的投票！", html);
        Assert.Equal(1, Convert.ToInt32(shop.Scalar($"select YX_OkNum from YX_Inves where YX_ID={s.Vote}")));
        Assert.Contains("前台调查选项 (1票)", await browser.Get("Default.aspx"));
        // A post without rad is refused. The follow-up query proves the count stayed at 1.
        Assert.Contains("请选择要投票的项目", await browser.Post("Default.aspx", new Dictionary<string, string> { ["DC"] = "投票" }));
        Assert.Equal(1, Convert.ToInt32(shop.Scalar($"select YX_OkNum from YX_Inves where YX_ID={s.Vote}")));
    }

    [Fact]
    public async Task ProductAddedInTheAdminShowsWithoutASeller()
    {
        var s = await Seed();
        // The camera was inserted with no YX_UserId. The page must still render the product
        // without any seller data.
        var html = await shop.NewBrowser().Get($"ShowProduct.aspx?YX_MID={s.Camera}");
        NoTagLeft(html);
        Assert.Contains("<h2>前台相机 红色</h2>", html);
    }

    [Fact]
    public async Task ClassPageShowsProductsOfTheClassAndItsChildClasses()
    {
        var s = await Seed();
        // The digital class page must list the mobile, whose class is the child class phone, but
        // not the shirt from the other top class.
        var html = await shop.NewBrowser().Get($"ProClass.aspx?ClassID={s.Digital}");
        NoTagLeft(html);
        Assert.Contains(Pro(s.Camera), html);
        Assert.Contains(Pro(s.Mobile), html);
        Assert.DoesNotContain(Pro(s.Shirt), html);
        Assert.DoesNotContain(Pro(s.Hidden), html);
        html = await shop.NewBrowser().Get($"ProClass.aspx?ClassID={s.Phone}");
        Assert.Contains(Pro(s.Mobile), html);
        Assert.DoesNotContain(Pro(s.Camera), html);
    }

    [Fact]
    public async Task SearchFindsAProductByAWordOfItsNameAndReportsNone()
    {
        var s = await Seed();
        // The key is percent-encoded because the search words are not ASCII.
        var html = await shop.NewBrowser().Get("SearchKey.aspx?key=" + Uri.EscapeDataString("蓝色"));
        NoTagLeft(html);
        Assert.Contains(Pro(s.Mobile), html);
        Assert.DoesNotContain(Pro(s.Camera), html);
        html = await shop.NewBrowser().Get("SearchKey.aspx?key=" + Uri.EscapeDataString("没有这个词"));
        NoTagLeft(html);
        Assert.Contains("没有找到与“没有这个词”相关的商品", html);
        Assert.DoesNotContain("ShowProduct.aspx", html);
    }

    [Fact]
    public async Task GiftPageListsGifts()
    {
        await Seed();
        var html = await shop.NewBrowser().Get("LiPin.aspx");
        NoTagLeft(html);
        Assert.Contains("<td>前台水杯</td><td>20</td><td>150</td><td>7</td>", html);
    }

    [Fact]
    public async Task HelpPageShowsTheHelpCenterTemplate()
    {
        // This test needs no seed. It checks only the text of template 1's help page.
        var html = await shop.NewBrowser().Get("Help.aspx");
        NoTagLeft(html);
        Assert.Contains("帮助中心", html);
        Assert.Contains("如何购物", html);
    }

    [Fact]
    public async Task HistoryShowsViewedProductsFromTheCookieLatestFirst()
    {
        var s = await Seed();
        var browser = shop.NewBrowser();
        // In this list, zeros are skipped, the newest entry comes first and repeats appear only
        // once. Reversed, 0,shirt,camera,0,shirt,mobile reads mobile, shirt, 0, camera, shirt, 0,
        // which gives the order mobile, shirt, camera that the asserts check.
        var html = await browser.Get("HistoryProduct.aspx", $"showpro=0,{s.Shirt},{s.Camera},0,{s.Shirt},{s.Mobile}");
        NoTagLeft(html);
        int mobile = html.IndexOf(Pro(s.Mobile)), shirt = html.IndexOf(Pro(s.Shirt)), camera = html.IndexOf(Pro(s.Camera));
        Assert.True(mobile >= 0 && mobile < shirt && shirt < camera, html);
        Assert.Equal(shirt, html.LastIndexOf(Pro(s.Shirt)));
        // A request without the history list gets the message for no viewed products.
        Assert.Contains("你还没有浏览过商品", await browser.Get("HistoryProduct.aspx"));
    }

    [Fact]
    public async Task NewsClassPageShowsTheNewsOfItsClass()
    {
        var s = await Seed();
        // Only news of the given class that has been approved should appear. The last line checks
        // that a non-numeric ClassId gives the parameter-error text.
        var html = await shop.NewBrowser().Get($"Show_ModeNews.aspx?ClassId={s.Notice}");
        NoTagLeft(html);
        Assert.Contains("【前台公告】", html);
        Assert.Contains("前台开业公告", html);
        Assert.DoesNotContain("前台行业动态", html);
        Assert.DoesNotContain("前台未审新闻", html);
        Assert.Contains("参数错误", await shop.NewBrowser().Get("Show_ModeNews.aspx?ClassId=x"));
    }

    /// <summary>Runs a page with the site switched to template 2, holding the given HelpCenter row.</summary>
    async Task<string> HelpWithTemplate2(string content)
    {
        // The old row is deleted first, so each call leaves exactly one HelpCenter row for
        // template 2 holding the newest content.
        shop.Exec("delete from YX_SitModel where YX_TempID=2");
        shop.Exec($"insert into YX_SitModel (YX_TempID,YX_ChannelID,YX_ModelName,YX_ModelContent) values (2,1,'HelpCenter',N'{content}')");
        // The site template is switched back in finally even if the request fails. Otherwise later
        // tests would render through template 2.
        shop.Exec("update YX_WebInfo set YX_TempID=2");
        try { return await shop.NewBrowser().Get("Help.aspx"); }
        finally { shop.Exec("update YX_WebInfo set YX_TempID=1"); }
    }

    [Fact]
    public async Task TheSiteTemplateIdChoosesTheTemplateRowAndSkin()
    {
        // The template 2 row is added only if it is missing, so a second call in the same run does
        // not insert a duplicate.
        if (Convert.ToInt32(shop.Scalar("select count(*) from YX_Template where YX_ID=2")) == 0)
            shop.Exec("insert into YX_Template (YX_TempName,YX_SkinDir) values (N'第二套',N'Skin/Two/')");
        // `{$Hope_Skin$}` should expand to the template's YX_SkinDir. Here that gives
        // `Skin/Two/index.css`.
        var html = await HelpWithTemplate2("<p>第二套帮助</p><link href=\"{$Hope_Skin$}index.css\">");
        Assert.Contains("<p>第二套帮助</p><link href=\"Skin/Two/index.css\">", html);
        Assert.DoesNotContain("如何购物", html);
        // After HelpWithTemplate2 restores template 1, the normal help page comes back.
        Assert.Contains("如何购物", await shop.NewBrowser().Get("Help.aspx"));
    }

    [Fact]
    public async Task UserTagsExpandTheirOwnTagsAndBadFunctionTagsGiveAMessage()
    {
        var s = await Seed();
        // Deleting first keeps a single T8Box label. The label's own content holds a title tag and
        // a class list tag, which must expand when the label is used.
        shop.Exec("delete from YX_Label where YX_LabelName='T8Box'");
        shop.Exec("insert into YX_Label (YX_ChannelID,YX_LabelName,YX_LabelContent) values (1,'T8Box',N'<div id=\"box\">{$Hope_Title$}{#Hope_ClassList*0#}</div>')");
        var html = await HelpWithTemplate2("{$T8Box$}|{#Hope_ProList*1#}|{#Hope_Other*1#}|{$Hope_KeysWord$}");
        // The page output begins with the expanded label, which shows that the HelpCenter row is
        // the whole page.
        Assert.StartsWith("<div id=\"box\">网上商城<ul class=\"classlist\">", html);
        Assert.Contains($"ClassID={s.Digital}\">前台数码", html);
        // A function tag with the wrong number of parameters is replaced by an error message. An
        // unknown function tag is left as it is, and the keywords tag still expands after it.
        Assert.Contains("|可能是你Hope_ProList*1标签的参数个数不对", html);
        Assert.Contains("|{#Hope_Other*1#}|网上商城,购物", html);
    }
}
