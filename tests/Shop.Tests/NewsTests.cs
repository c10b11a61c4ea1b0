/*
 * Integration tests drive the shop's admin news pages through a fixture-made browser and then
 * check the database and the served HTML. Each test starts a fresh browser, loads a page with Get,
 * and then posts its form with PostBack. Tests that call Reset work on empty news tables. The
 * article, home page and comment tests leave earlier rows in place and instead tag or date their
 * own rows. Tree flattens the class table into one string per row, so a whole tree layout can be
 * compared in a single assertion.
 */
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Xunit;

namespace Shop.Tests;

/// <summary>Admin news: the news class tree, news items, static article and home pages, comment replies.</summary>
[Collection("shop")]
public class NewsTests(ShopFixture shop)
{
    /// <summary>
    /// Empties both class and news tables so that order numbers restart from the first class added
    /// and no news from other tests shows in the lists.
    /// </summary>
    void Reset() => shop.Exec("delete from YX_NewsClass; delete from YX_News");

    /// <summary>
    /// Looks a class up by name, so the tests rely on class names being unique within a test.
    /// </summary>
    int Id(string name) => Convert.ToInt32(shop.Scalar($"select YX_ID from YX_NewsClass where YX_ClassName=N'{name}'"));

    /// <summary>
    /// Posts the add-class form after loading it. A classroot of "0" makes a top-level class, and
    /// any other value is the parent's id found by name.
    /// </summary>
    async Task<string> AddClass(string name, string parent = null)
    {
        var b = shop.NewBrowser();
        await b.Get("Admin/news/YX_NewsClass.aspx");
        return await b.PostBack(new Dictionary<string, string>
        {
            ["ClassName"] = name, ["classroot"] = parent == null ? "0" : Id(parent).ToString(),
            ["Keys_Words"] = "k", ["content1"] = "t", ["Button1"] = "添加",
        });
    }

    /// <summary>
    /// Dic is "Up" or "Down", and YX_MID is the id of the class to move among its siblings.
    /// </summary>
    async Task<string> Move(string dir, string name) => await shop.NewBrowser().Get($"Admin/news/YX_UDClass.aspx?Dic={dir}&YX_MID={Id(name)}");

    /// <summary>The tree in order: "order name path depth children prev&lt;&gt;next", ids shown as names.</summary>
    List<string> Tree()
    {
        // Rows come back in YX_OrderID order, which is the order the admin list displays.
        var rows = shop.Rows("select YX_ID,YX_ClassName,YX_OrderID,YX_ParentPath,YX_DePath,YX_Child,YX_PrevID,YX_NextID from YX_NewsClass order by YX_OrderID");
        // Maps an id to its class name, or "-" when no row has that id, which covers the 0 used
        // for a missing previous or next sibling.
        string N(object id) => rows.FirstOrDefault(x => x[0].Equals(Convert.ToInt32(id)))?[1] as string ?? "-";
        // Only the leading "0" of the parent path stays numeric. For example, a child of 国内 at
        // order 2 with no siblings prints "2 体育 0,国内 d1 c0 -<>-".
        return rows.Select(x => $"{x[2]} {x[1]} {string.Join(",", x[3].ToString().Split(',').Select(p => p == "0" ? "0" : N(p)))} d{x[4]} c{x[5]} {N(x[6])}<>{N(x[7])}").ToList();
    }

    [Fact]
    public async Task AdminAddsTwoClassesAndAChildAndATakenNameIsRefused()
    {
        Reset();
        Assert.Contains("操作成功", await AddClass("国内"));
        await AddClass("国际");
        await AddClass("体育", "国内");
        // 体育 takes order 2 because a child is placed directly after its parent. Prev and next link
        // siblings only, so 国内 and 国际 point at each other while 体育 has neither.
        Assert.Equal(new[] { "1 国内 0 d0 c1 -<>国际", "2 体育 0,国内 d1 c0 -<>-", "3 国际 0 d0 c0 国内<>-" }, Tree());
        var list = await shop.NewBrowser().Get("Admin/news/YX_AdminNewsClass.aspx");
        // Whitespace is stripped before matching so that only the list order and the ├ marker on
        // the child are checked.
        Assert.Matches("国内.*├体育.*国际", Regex.Replace(list, @"\s+", ""));
        // The name check is refused even under a different parent, so names are unique across the
        // whole tree, and the row count stays at three.
        Assert.Contains("该分类名称已经存在", await AddClass("国际", "国内"));
        Assert.Equal(3, Tree().Count);
    }

    [Fact]
    public async Task MovingUpOrDownSwapsWithTheSiblingAndCarriesBothSubtrees()
    {
        Reset();
        await AddClass("A"); await AddClass("A1", "A"); await AddClass("A2", "A"); await AddClass("B"); await AddClass("C");
        // B swaps with A, A's children move with A, and order numbers are renumbered 1 to 5 down
        // the whole tree.
        Assert.Contains("操作成功", await Move("Up", "B"));
        Assert.Equal(new[] { "1 B 0 d0 c0 -<>A", "2 A 0 d0 c2 B<>C", "3 A1 0,A d1 c0 -<>A2", "4 A2 0,A d1 c0 A1<>-", "5 C 0 d0 c0 A<>-" }, Tree());
        await Move("Down", "A");
        Assert.Equal(new[] { "1 B 0 d0 c0 -<>C", "2 C 0 d0 c0 B<>A", "3 A 0 d0 c2 C<>-", "4 A1 0,A d1 c0 -<>A2", "5 A2 0,A d1 c0 A1<>-" }, Tree());
        // Children move among themselves too: A2 rises above A1 without affecting the top level.
        await Move("Up", "A2");
        await Move("Down", "B");
        var moved = new[] { "1 C 0 d0 c0 -<>B", "2 B 0 d0 c0 C<>A", "3 A 0 d0 c2 B<>-", "4 A2 0,A d1 c0 -<>A1", "5 A1 0,A d1 c0 A2<>-" };
        Assert.Equal(moved, Tree());
        // The first can't go up and the last can't go down.
        await Move("Up", "C");
        await Move("Down", "A");
        Assert.Equal(moved, Tree());
    }

    [Fact]
    public async Task MovingAClassCarriesItsOwnSubtreeOnlyNotThatOfASiblingWhoseIdStartsWithItsId()
    {
        Reset();
        // Explicit ids make B's id 51 begin with A's id 5, so B1's path "0,51" begins with A1's
        // path "0,5". The expected tree shows B1 staying with B. Top-level rows use their own id
        // as the root, while children use their parent's id.
        foreach (var (id, name, parent, order, depth, path, child, prev, next) in new[] { (5, "A", 0, 1, 0, "0", 1, 0, 51), (6, "A1", 5, 2, 1, "0,5", 0, 0, 0), (51, "B", 0, 3, 0, "0", 1, 5, 0), (52, "B1", 51, 4, 1, "0,51", 0, 0, 0) })
            shop.Exec($"insert into YX_NewsClass (YX_ID,YX_ClassName,YX_ParentID,YX_RootID,YX_OrderID,YX_DePath,YX_ParentPath,YX_Child,YX_PrevID,YX_NextID) values ({id},N'{name}',{parent},{(parent == 0 ? id : parent)},{order},{depth},'{path}',{child},{prev},{next})");
        var start = Tree();
        await Move("Down", "A");
        Assert.Equal(new[] { "1 B 0 d0 c1 -<>A", "2 B1 0,B d1 c0 -<>-", "3 A 0 d0 c1 B<>-", "4 A1 0,A d1 c0 -<>-" }, Tree());
        await Move("Up", "A");
        // Moving A back up must restore every field exactly, including order, links and child
        // counts.
        Assert.Equal(start, Tree());
    }

    [Fact]
    public async Task DeletingAClassWithChildrenIsRefusedAndALeafIsUnlinkedWithItsNews()
    {
        Reset();
        await AddClass("A"); await AddClass("A1", "A"); await AddClass("B"); await AddClass("C");
        // A news item is put under A1 so that deleting that leaf can be seen to remove its news.
        shop.Exec($"insert into YX_News (YX_NewsTitle, YX_NewsClass) values (N'x', {Id("A1")})");
        var b = shop.NewBrowser();
        // A still has a child, so this delete is refused with a message.
        Assert.Contains("不能删除该栏目", await b.Get($"Admin/news/YX_AdminNewsClass.aspx?YX_SF=Del&YX_MID={Id("A")}"));
        foreach (var leaf in new[] { "B", "A1" })
        {
            await b.Get($"Admin/news/YX_AdminNewsClass.aspx?YX_SF=Del&YX_MID={Id(leaf)}");
            // A successful delete ends on the list page with no query string left and a 200
            // status.
            Assert.Equal("/Admin/news/YX_AdminNewsClass.aspx", b.Current.PathAndQuery);
            Assert.Equal(System.Net.HttpStatusCode.OK, b.Status);
        }
        // After both deletes A has no children left, and C's previous sibling is relinked from B
        // to A.
        Assert.Equal(new[] { "1 A 0 d0 c0 -<>C", "2 C 0 d0 c0 A<>-" }, Tree());
        Assert.Equal(0, Convert.ToInt32(shop.Scalar("select count(*) from YX_News")));
    }

    [Fact]
    public async Task EditingAClassChangesItsTextButNotItsPlaceOrToATakenName()
    {
        Reset();
        await AddClass("A"); await AddClass("B", "A");
        var b = shop.NewBrowser();
        var html = await b.Get($"Admin/news/YX_EditClaas.aspx?YX_MID={Id("B")}");
        // The edit form opens with the current parent preselected and the current name filled in.
        Assert.Contains($"<option value={Id("A")} selected>", html);
        Assert.Contains("value=\"B\"", html);
        // The post sends no parent, and the check below shows the class keeps its place and depth,
        // so the parent is not changed by an edit.
        html = await b.PostBack(new Dictionary<string, string> { ["ClassName"] = "B2", ["Keys_Words"] = "kw", ["content1"] = "说明", ["CheckBox1"] = "on", ["Button1"] = "修改" });
        Assert.Contains("操作成功", html);
        // A ticked CheckBox1 is stored as a YX_PageType of 1, and the keywords and description are
        // saved as posted.
        Assert.Equal("kw|说明|1", shop.Scalar("select YX_KeysWord + '|' + cast(YX_ClassTxt as nvarchar(100)) + '|' + cast(YX_PageType as nvarchar(5)) from YX_NewsClass where YX_ClassName=N'B2'"));
        Assert.Equal(new[] { "1 A 0 d0 c1 -<>-", "2 B2 0,A d1 c0 -<>-" }, Tree());
        await b.Get($"Admin/news/YX_EditClaas.aspx?YX_MID={Id("B2")}");
        // Renaming to an existing class name is refused, the same as when adding.
        Assert.Contains("该分类名称已经存在", await b.PostBack(new Dictionary<string, string> { ["ClassName"] = "A", ["Button1"] = "修改" }));
    }

    /// <summary>
    /// CH2 is the title. Ticking CH14 marks the item as recommended and ticking CheckBox1 marks it
    /// as reviewed; an unticked box is simply not posted.
    /// </summary>
    async Task<string> AddNews(string title, int classroot, bool recommend = false, bool reviewed = true)
    {
        var b = shop.NewBrowser();
        await b.Get("Admin/news/YX_News.aspx");
        var fields = new Dictionary<string, string> { ["CH2"] = title, ["classroot"] = classroot.ToString(), ["content1"] = title + "内容", ["imgUrl"] = "", ["Button1"] = "添加" };
        if (recommend) fields["CH14"] = "on";
        if (reviewed) fields["CheckBox1"] = "on";
        return await b.PostBack(fields);
    }

    /// <summary>
    /// Takes the cell that follows a cell holding only digits, which is the title column of the
    /// news list.
    /// </summary>
    static List<string> Titles(string html) => Regex.Matches(html, @"<td>\d+</td><td>([^<]*)</td>").Select(m => m.Groups[1].Value).ToList();

    [Fact]
    public async Task AdminAddsNewsOnlyToALeafClassAndListsIt()
    {
        Reset();
        await AddClass("A"); await AddClass("A1", "A"); await AddClass("B");
        Assert.Contains("添加新闻成功", await AddNews("甲", Id("A1"), recommend: true));
        await AddNews("乙", Id("B"), reviewed: false);
        // Class 0 means nothing was chosen, and a class with children is refused. Neither post
        // adds a row, so the list below holds only two items.
        Assert.Contains("请重新选择分类！", await AddNews("丙", 0));
        Assert.Contains("不是最底层的分类", await AddNews("丁", Id("A")));
        var html = await shop.NewBrowser().Get("Admin/news/YX_News.aspx?YX_FS=Admin");
        // The list shows newest first, so 乙, added second, comes before 甲.
        Assert.Equal(new[] { "乙", "甲" }, Titles(html));
        // The review and recommend marks show red when set. An unreviewed item gets a grey review
        // mark and no recommend mark.
        Assert.Matches("甲</td><td>A1</td><td><span style='color:red'>审</span> <span style='color:red'>荐</span>", html);
        Assert.Contains("乙</td><td>B</td><td><span style='color:#cccccc'>审</span>", html);
        Assert.Equal("甲内容", shop.Scalar("select YX_Content from YX_News where YX_NewsTitle=N'甲'"));
    }

    [Fact]
    public async Task NewsListIsFilteredByReviewMarkAndClassAndTickedItemsAreChanged()
    {
        Reset();
        await AddClass("A"); await AddClass("B");
        shop.Exec($"insert into YX_News (YX_NewsTitle, YX_NewsClass, YX_NewsSH) values (N'甲', {Id("A")}, 0); insert into YX_News (YX_NewsTitle, YX_NewsClass, YX_NewsSH) values (N'乙', {Id("B")}, 1)");
        var b = shop.NewBrowser();
        // YX_fla=1 lists only unreviewed items (YX_NewsSH 0), and YX_fla=2 lists only reviewed
        // ones.
        Assert.Equal(new[] { "甲" }, Titles(await b.Get("Admin/news/YX_News.aspx?YX_FS=Admin&YX_fla=1")));
        Assert.Equal(new[] { "乙" }, Titles(await b.Get("Admin/news/YX_News.aspx?YX_FS=Admin&YX_fla=2")));
        await b.Get("Admin/news/YX_News.aspx?YX_FS=Admin");
        Assert.Equal(new[] { "乙" }, Titles(await b.PostBack(new Dictionary<string, string> { ["classroot"] = Id("B").ToString(), ["Button3"] = "按分类查看" })));
        var jia = shop.Scalar("select YX_ID from YX_News where YX_NewsTitle=N'甲'").ToString();
        await b.Get("Admin/news/YX_News.aspx?YX_FS=Admin");
        // With 甲's box ticked, option 4 sets YX_Stat1 on 甲 alone and leaves 乙 at 0.
        await b.PostBack(new Dictionary<string, string> { ["YX_CH"] = jia, ["DropDownList1"] = "4", ["Button2"] = "执行" });
        Assert.Equal("1,0", $"{shop.Scalar("select YX_Stat1 from YX_News where YX_NewsTitle=N'甲'")},{shop.Scalar("select YX_Stat1 from YX_News where YX_NewsTitle=N'乙'")}");
        // This post goes back to the page the previous post returned, and option 1 with 甲 ticked
        // leaves only 乙 in the list.
        Assert.Equal(new[] { "乙" }, Titles(await b.PostBack(new Dictionary<string, string> { ["YX_CH"] = jia, ["DropDownList1"] = "1", ["Button2"] = "执行" })));
    }

    [Fact]
    public async Task BulkOptionsWithNoBoxTickedMarkAllNewsThenDeleteAll()
    {
        Reset();
        await AddClass("A");
        shop.Exec($"insert into YX_News (YX_NewsTitle, YX_NewsClass, YX_NewsSH) values (N'甲', {Id("A")}, 0); insert into YX_News (YX_NewsTitle, YX_NewsClass, YX_NewsSH) values (N'乙', {Id("A")}, 0)");
        var b = shop.NewBrowser();
        await b.Get("Admin/news/YX_News.aspx?YX_FS=Admin");
        // With no box ticked, option 9 marks every news item as reviewed and option 8 deletes
        // every item.
        await b.PostBack(new Dictionary<string, string> { ["DropDownList1"] = "9", ["Button2"] = "执行" });
        Assert.Equal(2, Convert.ToInt32(shop.Scalar("select count(*) from YX_News where YX_NewsSH=1")));
        await b.PostBack(new Dictionary<string, string> { ["DropDownList1"] = "8", ["Button2"] = "执行" });
        Assert.Equal(0, Convert.ToInt32(shop.Scalar("select count(*) from YX_News")));
    }

    [Fact]
    public async Task WholeTableOptionsWithABoxTickedAndTheOthersWithNoneChangeNothing()
    {
        Reset();
        var jia = shop.Insert("YX_News", "YX_NewsTitle, YX_NewsSH", "N'甲', 0").ToString();
        var b = shop.NewBrowser();
        // Option 8 with a box ticked, and option 0 with no box ticked, are each expected to leave
        // the list and the review flag unchanged.
        foreach (var (tick, option) in new[] { (jia, "8"), (null, "0") })
        {
            await b.Get("Admin/news/YX_News.aspx?YX_FS=Admin");
            var fields = new Dictionary<string, string> { ["DropDownList1"] = option, ["Button2"] = "执行" };
            if (tick != null) fields["YX_CH"] = tick;
            Assert.Equal(new[] { "甲" }, Titles(await b.PostBack(fields)));
        }
        Assert.Equal(0, Convert.ToInt32(shop.Scalar("select YX_NewsSH from YX_News")));
    }

    [Fact]
    public async Task NewsListShowsTwentyAPageWithLinksAndThePageList()
    {
        Reset();
        // With 25 items and 20 to a page there are two pages. The newest-first order puts n25 to
        // n6 on page 1 and n5 to n1 on page 2.
        for (int i = 1; i <= 25; i++) shop.Exec($"insert into YX_News (YX_NewsTitle) values (N'n{i}')");
        var b = shop.NewBrowser();
        var html = await b.Get("Admin/news/YX_News.aspx?YX_FS=Admin");
        Assert.Equal(20, Titles(html).Count);
        Assert.Contains("当前页：第1/2页", html);
        // The href is HTML-encoded, for example with &amp;, so it is decoded, and the leading
        // slash is trimmed because Get takes a path relative to the site.
        var next = WebUtilityDecode(Regex.Match(html, "id=\"next\" href=\"([^\"]*)\"").Groups[1].Value);
        Assert.Equal(new[] { "n5", "n4", "n3", "n2", "n1" }, Titles(await b.Get(next.TrimStart('/'))));
        await b.Get("Admin/news/YX_News.aspx?YX_FS=Admin");
        // Setting __EVENTTARGET to iPage acts like picking page 2 from the page drop-down.
        html = await b.PostBack(new Dictionary<string, string> { ["iPage"] = "2", ["__EVENTTARGET"] = "iPage" });
        Assert.Equal(5, Titles(html).Count);
        Assert.Contains("当前页：第2/2页", html);
    }

    [Fact]
    public async Task PagerLinksOfAClassListKeepTheClass()
    {
        Reset();
        await AddClass("A"); await AddClass("B");
        shop.Exec($"insert into YX_News (YX_NewsTitle, YX_NewsClass) values (N'b', {Id("B")})");
        // With 21 items in A and 1 in B, A alone fills two pages. Page 2 holding only a1 shows
        // that the next link keeps the class filter and that b is excluded.
        for (int i = 1; i <= 21; i++) shop.Exec($"insert into YX_News (YX_NewsTitle, YX_NewsClass) values (N'a{i}', {Id("A")})");
        var b = shop.NewBrowser();
        await b.Get("Admin/news/YX_News.aspx?YX_FS=Admin");
        var html = await b.PostBack(new Dictionary<string, string> { ["classroot"] = Id("A").ToString(), ["Button3"] = "按分类查看" });
        Assert.Contains("当前页：第1/2页", html);
        var next = WebUtilityDecode(Regex.Match(html, "id=\"next\" href=\"([^\"]*)\"").Groups[1].Value);
        Assert.Equal(new[] { "a1" }, Titles(await b.Get(next.TrimStart('/'))));
    }

    static string WebUtilityDecode(string s) => System.Net.WebUtility.HtmlDecode(s);

    [Fact]
    public async Task AdminEditsANewsItemKeepingItsReadCount()
    {
        Reset();
        await AddClass("A"); await AddClass("B");
        // The item starts as recommended and reviewed, with a view count of 7, to check which
        // fields an edit overwrites.
        shop.Exec($"insert into YX_News (YX_NewsTitle, YX_NewsClass, YX_Content, YX_Stat1, YX_NewsSH, YX_ViewNum) values (N'旧', {Id("A")}, N'旧内容', 1, 1, 7)");
        var id = shop.Scalar("select YX_ID from YX_News").ToString();
        var b = shop.NewBrowser();
        var html = await b.Get($"Admin/news/YX_EditNews.aspx?YX_MID={id}");
        Assert.Contains($"<option value={Id("A")} selected=selected>", html);
        Assert.Contains("旧内容</textarea>", html);
        Assert.Matches("name=\"CH14\"[^>]*checked", html);
        // CH14 and CheckBox1 are left out, so recommend and reviewed are cleared, while CH15 sets
        // YX_Stat3. The expected row keeps YX_ViewNum at 7.
        html = await b.PostBack(new Dictionary<string, string> { ["CH2"] = "新", ["classroot"] = Id("B").ToString(), ["content1"] = "新内容", ["CH15"] = "on", ["imgUrl"] = "", ["Button1"] = "修改" });
        Assert.Contains("操作成功！", html);
        Assert.Equal($"新|{Id("B")}|新内容|0|1|0|7", shop.Scalar("select YX_NewsTitle + '|' + cast(YX_NewsClass as nvarchar(9)) + '|' + cast(YX_Content as nvarchar(99)) + '|' + cast(YX_Stat1 as nvarchar(9)) + '|' + cast(YX_Stat3 as nvarchar(9)) + '|' + cast(YX_NewsSH as nvarchar(9)) + '|' + cast(YX_ViewNum as nvarchar(9)) from YX_News"));
    }

    [Fact]
    public async Task ArticlePagesAreWrittenWithLinksToTheReviewedNeighboursInTheirClass()
    {
        // The CMS tables are never reset, so a random tag keeps these class names and titles apart
        // from rows left by other runs.
        var tag = Guid.NewGuid().ToString("N")[..8];
        shop.Exec($"insert into YX_Article_CMSClass (YX_ClassName, YX_ChannelClass) values (N'科技{tag}', 2)");
        var cls = shop.Scalar($"select YX_ID from YX_Article_CMSClass where YX_ClassName=N'科技{tag}'");
        // Days 6 to 9 give the articles their order. 乙 is unreviewed, so 丙's neighbours are 甲 and
        // 丁.
        foreach (var (t, sh, day) in new[] { ("甲", 1, 6), ("乙", 0, 7), ("丙", 1, 8), ("丁", 1, 9) })
            shop.Exec($"insert into YX_CMSArticle (YX_NewsTitle, YX_Content, YX_Addtime, YX_NewsClass, YX_ChannelID, YX_NewsSH) values (N'{t}{tag}', N'{t}内容', '2024-05-0{day} 14:30:15', {cls}, 2, {sh})");
        var b = shop.NewBrowser();
        // Progress reaches 100 and no row is left with default_html 0, so the "all" action wrote
        // every article and marked each one as written.
        Assert.Contains("setPgb('pgbMain',100,", await b.Get("Admin/YX_GetNewsHtml.aspx?ChannelID=2&actionstring=all"));
        Assert.Equal(0, Convert.ToInt32(shop.Scalar("select count(*) from YX_CMSArticle where default_html=0")));

        // Finds the one written file whose heading holds the tagged title; Single fails if none or
        // more than one file matches.
        string Page(string title) => Path.GetFileName(Directory.GetFiles(Path.Combine(shop.Root, "web", "Html"), "*.htm").Single(f => File.ReadAllText(f).Contains($"<h2>{title}{tag}</h2>")));
        // Captures the file name that follows "Html\" in the link after the given label.
        string Link(string html, string which) => Regex.Match(html, which + @"：<a href=[^ >]*Html\\([^ >]*)>").Groups[1].Value;
        var bing = await b.Get("Html/" + Page("丙"));
        Assert.Contains("丙内容", bing);
        Assert.Contains($"<a href=../Article/ArticleList.aspx?Flag=1&ClassId={cls} target=_blank>科技{tag}</a>", bing);
        Assert.Equal(Page("甲"), Link(bing, "上一条"));
        Assert.Equal(Page("丁"), Link(bing, "下一条"));
        // The first and last articles show a "nothing more" text in place of the missing previous
        // or next link.
        Assert.Contains("上一条没有了。", await b.Get("Html/" + Page("甲")));
        Assert.Contains("下一条没有了。", await b.Get("Html/" + Page("丁")));
        Assert.Equal(System.Net.HttpStatusCode.OK, b.Status);
    }

    [Fact]
    public async Task NewArticlesButtonWritesOnlyArticlesNotWrittenYetAndMarksThem()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        // Every existing article is first marked as written, so the new one is the only one left
        // to write.
        shop.Exec("update YX_CMSArticle set default_html=1");
        shop.Exec($"insert into YX_CMSArticle (YX_NewsTitle, YX_Content, YX_ChannelID, YX_NewsSH) values (N'戊{tag}', N'戊内容', 2, 1)");
        var b = shop.NewBrowser();
        await b.Get("Admin/YX_GetNewsHtml.aspx?ChannelID=2");
        // One setPgb script is expected for each article written, so the second click, with
        // nothing left unwritten, produces none.
        Assert.Single(Regex.Matches(await b.PostBack(new Dictionary<string, string> { ["Button4"] = "生成新文章" }), @"<script>setPgb\("));
        Assert.Single(Directory.GetFiles(Path.Combine(shop.Root, "web", "Html"), "*.htm"), f => File.ReadAllText(f).Contains($"<h2>戊{tag}</h2>"));
        Assert.Empty(Regex.Matches(await b.PostBack(new Dictionary<string, string> { ["Button4"] = "生成新文章" }), @"<script>setPgb\("));
    }

    [Fact]
    public async Task StaticHomePageIsWrittenFromTheTemplateAndServed()
    {
        var file = Path.Combine(shop.Root, "web", "index.html");
        // The old file is removed so that the page can only be served if the admin page writes it
        // again.
        File.Delete(file);
        var b = shop.NewBrowser();
        var html = await b.Get("Admin/YX_SystemHtml.aspx");
        Assert.Contains("生成静态首页成功", html);
        Assert.DoesNotContain("失败", html);
        var index = await b.Get("index.html");
        Assert.Contains("<title>网上商城</title>", index);
        // "{$" would mean a template placeholder was left unfilled.
        Assert.DoesNotContain("{$", index);
    }

    [Fact]
    public async Task CommentsAreListedNineAPageNewestFirstWithReplyLinks()
    {
        // Assumes the ten new comments get consecutive ids, so with last = 110 the first page
        // shows ids 110 down to 102, which are 评10 down to 评2.
        for (int i = 1; i <= 10; i++) shop.Exec($"insert into Yx_PingLun (Yx_ProName, Yx_Content) values (N'评{i}', N'好')");
        int last = Convert.ToInt32(shop.Scalar("select max(YX_ID) from Yx_PingLun"));
        var b = shop.NewBrowser();
        var html = await b.Get("Admin/Yx_Reply.aspx");
        Assert.True(html.IndexOf("<td height=25>评10</td>") < html.IndexOf("<td height=25>评2</td>"));
        // last - 8 is the ninth and oldest comment on page 1, and b=9 is carried into its reply
        // link. 评1 is pushed onto the next page.
        Assert.Contains($"Yx_Reply.aspx?id={last - 8}&b=9", html);
        Assert.DoesNotContain("评1</td>", html);
        Assert.Contains("Yx_Pinglun.aspx?a=9&b=18", html);
        html = await b.Get("Admin/Yx_Pinglun.aspx?a=9&b=18");
        // The second page, a=9 and b=18, holds 评1 with id last - 9 and links back to a=0 and b=9.
        Assert.Contains($"Yx_Reply.aspx?id={last - 9}&b=18", html);
        Assert.Contains("Yx_Pinglun.aspx?a=0&b=9", html);
    }

    [Fact]
    public async Task CommentAndProductNameAreShownAsTextOnTheCommentListAndReplyPage()
    {
        shop.Exec("insert into Yx_PingLun (Yx_ProName, Yx_Content) values (N'<i>杯</i>', N'<b>x</b>')");
        var id = shop.Scalar("select max(YX_ID) from Yx_PingLun");
        var b = shop.NewBrowser();
        foreach (var page in new[] { "Admin/Yx_Pinglun.aspx", $"Admin/Yx_Reply.aspx?id={id}" })
        {
            var html = await b.Get(page);
            // Markup in the product name and the comment is shown encoded on both the list and the
            // reply page, not rendered.
            Assert.Contains("&lt;i&gt;杯&lt;/i&gt;</", html);
            Assert.Contains(">&lt;b&gt;x&lt;/b&gt;</td>", html);
        }
    }

    [Fact]
    public async Task AdminRepliesToACommentWithoutSpacesQuotesOrAngleBrackets()
    {
        shop.Exec("insert into Yx_PingLun (Yx_ProName, Yx_Content) values (N'手机', N'很好用')");
        var id = shop.Scalar("select max(YX_ID) from Yx_PingLun").ToString();
        var b = shop.NewBrowser();
        var html = await b.Get($"Admin/Yx_Reply.aspx?id={id}");
        Assert.Contains("<font color=red>手机</font>", html);
        // The reply has leading and trailing spaces, an inner space, double and single quotes, and
        // angle brackets.
        html = await b.PostBack(new Dictionary<string, string> { ["id"] = id, ["replycontent"] = " <b>谢谢 您的\"支持\"'</b> ", ["reply"] = "回复" });
        Assert.Contains("回复成功", html);
        // All of these are removed before storing, so " <b>谢谢 您的\"支持\"'</b> " becomes "b谢谢您的支持/b".
        // The reply page then shows the stored text in its textarea.
        Assert.Equal("b谢谢您的支持/b", shop.Scalar($"select Yx_Reply from Yx_PingLun where YX_ID={id}"));
        Assert.Contains(">b谢谢您的支持/b</textarea>", await b.Get($"Admin/Yx_Reply.aspx?id={id}"));
    }
}
