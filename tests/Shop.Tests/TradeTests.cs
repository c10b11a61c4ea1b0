/*
 * Drives the members' selling and trading pages through signed-in Browser sessions from
 * ShopFixture, and checks both the returned HTML and the database rows behind it. Every test first
 * awaits Seed, which hands its work to shop.Once under a key and returns the member and class ids
 * that the tests index by name. Sell and PickClass post the two-step form for putting up a
 * product. Product, shop.Insert and shop.Exec write rows directly when a test needs data without
 * going through a form. Row and Int read results back. Each test gives its products and orders
 * names of its own, so one test's rows are not mistaken for another's.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Shop.Tests;

/// <summary>Members' selling and trading pages: putting up a product (fixed price or auction), on sale and in store,
/// sold and bought with their date filters, finished auctions, the complaint lists, the member's identity check; the pager.</summary>
[Collection("shop")]
public class TradeTests(ShopFixture shop)
{
    /// <summary>
    /// Login names of the seeded members. Tests that count rows on a member's list page use a
    /// member of their own: Pages for paging, Fast for same-second products, Store for the depot
    /// quantity and Checked for complaints and the identity check.
    /// </summary>
    const string Seller = "卖家赵", Buyer = "买家钱", Bidder = "买家孙", Pages = "卖家分页", Checked = "认证会员", Store = "仓库会员", Fast = "同秒卖家";
    /// <summary>
    /// Photo bytes posted as uploads; the saved file is later compared byte for byte with this
    /// array.
    /// </summary>
    static readonly byte[] Gif = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7");

    /// <summary>
    /// Converts the first column of the first row that shop.Scalar returns, for counts and single
    /// ids.
    /// </summary>
    int Int(string sql) => Convert.ToInt32(shop.Scalar(sql));

    /// <summary>The members (with QQ, which the product page's bid list reads), a product class and the seller's shop class.</summary>
    Task<Dictionary<string, int>> Seed() => shop.Once("Trade", async () =>
    {
        // All members share this hash of "pw".
        string pw = ShopFixture.Md5("pw");
        // Maps each member name to the YX_UserID that Insert reads back from the identity column
        // named last.
        var d = new[] { Seller, Buyer, Bidder, Pages, Checked, Store, Fast }.ToDictionary(n => n, n =>
            shop.Insert("YX_UserInfo", "YX_User,YX_UserPassWd,YX_UserEmail,YX_UserQQ", $"N'{n}','{pw}','t@shop.localhost','10000'", "YX_UserID"));
        // The class ids sit in the same dictionary as the members under ASCII keys, so they cannot
        // collide with the member names.
        d["Class"] = await shop.AddClass(0, "会员类目");
        // The shop class belongs to Seller, so only Seller's form can offer it.
        d["ShopClass"] = shop.Insert("YX_ShopClass", "YX_ClassName,YX_UserID", $"N'店内杂项',{d[Seller]}");
        return d;
    });

    /// <summary>
    /// Inserts a product directly with price 10, stock 2 and YX_Proyxq 30. The more and values
    /// arguments are appended as they are, so they must start with a comma, for example
    /// ",YX_Addtime" and ",getdate()-0.05".
    /// </summary>
    int Product(string name, int user, string more = "", string values = "") =>
        shop.Insert("YX_Product", "YX_ProductName,YX_UserId,YX_ProPrice,YX_KcNum,YX_Proyxq" + more, $"N'{name}',{user},10,2,30" + values);

    /// <summary>Puts up a product on YX_sell_type (1 fixed price, 2 auction): picks the class, then fills the form.</summary>
    async Task<string> Sell(Browser b, int type, int cls, Dictionary<string, string> fields, byte[] photo = null, Dictionary<string, string> subClasses = null)
    {
        // Step 1 must be fetched and submitted first, so that the browser holds step 2's form when
        // Submit fills it in.
        await PickClass(b, type, cls, subClasses);
        // Defaults that step 2 needs; each entry in fields replaces the default with the same key,
        // so a test can blank or override any of them.
        var all = new Dictionary<string, string> { ["content"] = "九成新", ["cSendType"] = "1", ["Button1"] = "发布商品" };
        foreach (var f in fields) all[f.Key] = f.Value;
        // With a photo, the post goes as a file upload in the field "photo"; without one, it is a
        // plain form submit.
        return photo == null ? await b.Submit(all) : await b.SubmitFile(all, "photo", "p.gif", photo);
    }

    /// <summary>Step 1 of YX_sell_type: the top class and the sub-classes chosen in the lists after it; step 2's page.</summary>
    async Task<string> PickClass(Browser b, int type, int cls, Dictionary<string, string> subClasses = null)
    {
        await b.Get($"VipUser/YX_sell_type.aspx?cSellType={type}");
        // Copies subClasses so the caller's dictionary is left untouched; classroot and nextID
        // overwrite any keys of the same name.
        return await b.Submit(new Dictionary<string, string>(subClasses ?? new()) { ["classroot"] = cls.ToString(), ["nextID"] = "下一步，填写商品信息" });
    }

    [Fact]
    public async Task MemberPutsUpAFixedPriceProductAndAnAuctionAndSeesThemOnSale()
    {
        var s = await Seed();
        var b = await shop.LogIn(Seller);
        // The seller's selling page links to the auction form.
        Assert.Contains("YX_sell_type.aspx?cSellType=2", await b.Get("VipUser/YX_Sell.aspx"));

        var html = await Sell(b, 1, s["Class"], new() { ["stitle"] = "会员相机", ["dwNum"] = "4", ["dwPrice_bin"] = "88.5", ["dwOpNum"] = "3", ["sShopClassid"] = s["ShopClass"].ToString(), [""] = null }, Gif);   // no nameless field, as a browser (Submit reads the unquoted name=sShopClassid as "")
        // The form does not return the new id, so it is looked up by the product's unique name.
        int camera = Int($"select YX_ID from YX_Product where YX_ProductName=N'会员相机'");
        Assert.Contains($"href=\"../showproduct.aspx?yx_mid={camera}\"", html);
        // YX_Spic holds a path relative to the web folder. The finally block removes the file even
        // if the byte comparison fails.
        var pic = shop.Scalar($"select YX_Spic from YX_Product where YX_ID={camera}").ToString();
        try { Assert.Equal(Gif, File.ReadAllBytes(Path.Combine(shop.Root, "web", pic))); }
        finally { File.Delete(Path.Combine(shop.Root, "web", pic)); }
        Assert.StartsWith("YX_UpFile/Small/", pic);
        // Expected values in column order: owner, class, shop class, 88.5 from dwPrice_bin, stock
        // 4 from dwNum, YX_Progmfs 0 for fixed price, YX_zt 0, and 3 from dwOpNum.
        Assert.Equal($"{s[Seller]}|{s["Class"]}|{s["ShopClass"]}|88.5|4|0|0|3", string.Join("|", Row($"select YX_UserId,YX_Class,YX_shopclassid,YX_ProPrice,YX_KcNum,YX_Progmfs,YX_zt,YX_Progmcount from YX_Product where YX_ID={camera}")));

        Assert.Contains("商品发布成功", await Sell(b, 2, s["Class"], new() { ["stitle"] = "会员拍品", ["dwPrice_auc"] = "100", ["dwPriceToAdd"] = "5" }));
        // The auction's start price goes to YX_ProPrice and the step of 5 to YX_Projjpd. Stock is
        // 1 with no dwNum posted, and YX_Progmfs 1 marks the auction.
        Assert.Equal("100|5|1|1", string.Join("|", Row("select YX_ProPrice,YX_Projjpd,YX_KcNum,YX_Progmfs from YX_Product where YX_ProductName=N'会员拍品'")));

        html = await b.Get("VipUser/selling_commodity.aspx");
        Assert.Contains("会员相机</a> ", html);
        // Only the auction carries the coloured auction label after its name.
        Assert.Contains("会员拍品</a>&nbsp;&nbsp;&nbsp;<font color=#ff6600>拍卖</font>", html);
        // Having sold in Class once, step 1 now lists it among the used classes.
        Assert.Contains($"<option value=\"{s["Class"]}\">会员类目</option>", await b.Get("VipUser/YX_sell_type.aspx?cSellType=1"));   // used classes
        // Posting step 1 with no class chosen shows the error in a span instead of moving to step
        // 2.
        Assert.Contains(">请选择商品分类</span>", await b.Submit(new Dictionary<string, string> { ["nextID"] = "下一步" }));
        await b.Get("VipUser/YX_sell_type.aspx?cSellType=1");   // the refusal leaves the used classes as they were
        Assert.Equal(HttpStatusCode.OK, b.Status);
        // A fresh session, so the only used-class record the page sees is the one passed as Get's
        // second argument.
        var again = await shop.LogIn(Seller);
        Assert.Contains(">曾经用过的类别</option>", await again.Get("VipUser/YX_sell_type.aspx?cSellType=1", "use=classid=0"));   // a used class that is no more
    }

    /// <summary>A top class with a child and a grandchild, and a top class without children (through the admin page).</summary>
    Task<int[]> Tree() => shop.Once("SellTree", async () =>
    {
        // AddClass takes the parent id first, with 0 for a top class; mid hangs under top.
        int top = await shop.AddClass(0, "卖场家电"), mid = await shop.AddClass(top, "卖场厨电");
        // The order matters, since tests index by it: [0] top, [1] child, [2] grandchild, [3]
        // childless top.
        return new[] { top, mid, await shop.AddClass(mid, "卖场电饭煲"), await shop.AddClass(0, "卖场图书") };
    });

    /// <summary>Runs the calls on step 1's class script with lists that only hold options; the values in its three sub-class lists.</summary>
    static string SubClassLists(string html, string calls)
    {
        var engine = new Jint.Engine();
        // Stub DOM: getElementById creates an empty list the first time an id is asked for, and
        // Option keeps only its value, which is all the final read needs.
        engine.Execute("var lists = {}, document = { getElementById: function (id) { return lists[id] || (lists[id] = { options: [] }); } }; function Option(text, value) { this.value = value; }");
        // Takes the page's first text/javascript block, with Singleline so that "." crosses
        // newlines, and appends the calls to it. If there is no such block, only the calls run.
        engine.Execute(Regex.Match(html, "<script type=\"text/javascript\">(.*?)</script>", RegexOptions.Singleline).Groups[1].Value + calls);
        // Joins each list's option values with commas and the three lists with "|". For example,
        // "5,6|7|" means two options, then one, then an empty third list.
        return engine.Evaluate("['DropDownList2', 'select1', 'select2'].map(function (n) { return document.getElementById(n).options.map(function (o) { return o.value; }).join(); }).join('|')").ToString();
    }

    /// <summary>The tree's child and grandchild, chosen in step 1's first two sub-class lists.</summary>
    static Dictionary<string, string> SubClasses(int[] t) => new() { ["DropDownList2"] = t[1].ToString(), ["select1"] = t[2].ToString() };

    [Fact]
    public async Task MemberSellsInASubClassPickedInStepOne()
    {
        await Seed();
        var t = await Tree();
        var b = await shop.LogIn(Seller);
        var html = await b.Get("VipUser/YX_sell_type.aspx?cSellType=1");
        // Loading top, then child, then grandchild gives the child in the first list, the
        // grandchild in the second, and an empty third list, because the grandchild has no
        // children.
        Assert.Equal($"{t[1]}|{t[2]}|", SubClassLists(html, $"load({t[0]},'DropDownList2',1); load({t[1]},'select1',2); load({t[2]},'select2',3);"));
        // Choosing the childless top class in the first list after the others empties all three
        // lists, so lists left over from an earlier choice do not remain.
        Assert.Equal("||", SubClassLists(html, $"load({t[0]},'DropDownList2',1); load({t[1]},'select1',2); load({t[3]},'DropDownList2',1);"));
        // Step 1 posts the top class together with the child and grandchild picks from SubClasses.
        Assert.Contains("商品发布成功", await Sell(b, 1, t[0], new() { ["stitle"] = "卖场饭煲", ["dwPrice_bin"] = "199" }, subClasses: SubClasses(t)));
        int pro = Int("select YX_ID from YX_Product where YX_ProductName=N'卖场饭煲'");
        // The product is filed under the deepest class chosen, the grandchild, not under the top
        // class.
        Assert.Equal(t[2], Int($"select YX_Class from YX_Product where YX_ID={pro}"));
        shop.Exec($"update YX_Product set YX_Veri=1 where YX_ID={pro}");   // approved in the admin
        // A browser that is not logged in finds the approved product in the grandchild's class
        // listing.
        Assert.Contains($"ShowProduct.aspx?YX_MID={pro}\"", await shop.NewBrowser().Get($"ProClass.aspx?ClassID={t[2]}"));
    }

    [Fact]
    public async Task StepTwoOffersTheBrandsAndAttributesOfTheChosenSubClass()
    {
        await Seed();
        var t = await Tree();
        // The brand is tied to the grandchild, which is the class step 2 should offer brands for.
        int brand = shop.Insert("YX_PinPai", "YX_PinPaiName,YX_ClassID", $"N'卖场美的','{t[2]}'");
        // A row with parent 0 is the attribute's name; a row whose parent is that id is one of its
        // values.
        int size = shop.Insert("YX_prosx", "YX_ClassID,YX_ParentID,YX_Name", $"{t[2]},0,N'卖场容量'"), litres = shop.Insert("YX_prosx", "YX_ClassID,YX_ParentID,YX_Name", $"{t[2]},{size},N'3升'");
        var b = await shop.LogIn(Seller);
        var html = await PickClass(b, 1, t[0], SubClasses(t));
        Assert.Contains($"<option value={brand}>卖场美的</option>", html);
        // The attribute renders as its name followed by a "prosx" select with a 0 placeholder and
        // then its values.
        Assert.Contains($"卖场容量:<select name=prosx><option value='0'>请选择</option><option value={litres}>3升</option>", html);
    }

    /// <summary>
    /// Opens its own connection and returns the first row's values in column order. The result of
    /// Read is not checked, so a query with no rows leaves GetValues without a current row, and it
    /// throws.
    /// </summary>
    object[] Row(string sql)
    {
        using var con = new System.Data.SqlClient.SqlConnection(shop.ConnectionString);
        con.Open();
        using var r = new System.Data.SqlClient.SqlCommand(sql, con).ExecuteReader();
        r.Read();
        var a = new object[r.FieldCount];
        r.GetValues(a);
        return a;
    }

    [Fact]
    public async Task MissingPriceOrNonNumericCountIsRefused()
    {
        var s = await Seed();
        var b = await shop.LogIn(Seller);
        // A count that is not a number is refused before anything is saved.
        Assert.Contains("alert('商品数量必须为数字')", await Sell(b, 1, s["Class"], new() { ["stitle"] = "数量不对", ["dwNum"] = "三", ["dwPrice_bin"] = "9" }));
        // With the group-buy box ticked, the stock count is still checked first and gives the same
        // message.
        Assert.Contains("alert('商品数量必须为数字')", await Sell(b, 1, s["Class"], new() { ["stitle"] = "数量不对", ["dwNum"] = "三", ["CheckBox1"] = "on", ["num"] = "2", ["dwPrice_bin"] = "9" }));
        // A valid count with a non-numeric group-buy number gets the group-buy message instead.
        Assert.Contains("alert('请输入团购数量')", await Sell(b, 1, s["Class"], new() { ["stitle"] = "数量不对", ["dwNum"] = "3", ["CheckBox1"] = "on", ["num"] = "两", ["dwPrice_bin"] = "9" }));
        await Sell(b, 1, s["Class"], new() { ["stitle"] = "没有价格", ["dwPrice_bin"] = "" });
        Assert.Equal(HttpStatusCode.InternalServerError, b.Status);   // the code has no message for it: Convert.ToDouble("") fails
        // None of the refused posts left a product behind.
        Assert.Equal(0, Int("select count(*) from YX_Product where YX_ProductName in (N'数量不对', N'没有价格')"));
    }

    [Fact]
    public async Task MemberTakesAProductOffSaleAndBackAndDeletesOnlyItsOwn()
    {
        var s = await Seed();
        // One product is Seller's own and one belongs to another member, for the ownership checks
        // below.
        int lamp = Product("下架台灯", s[Seller]), other = Product("别人的货", s[Buyer]);
        var b = await shop.LogIn(Seller);
        Assert.Contains("下架台灯", await b.Get("VipUser/selling_commodity.aspx"));
        // PostBack posts the page the browser holds; YX_CH carries the ticked product ids.
        Assert.Contains("alert('设置成功')", await b.PostBack(new Dictionary<string, string> { ["YX_CH"] = lamp.ToString(), ["Button2"] = "下架" }));
        Assert.DoesNotContain("下架台灯", await b.Get("VipUser/selling_commodity.aspx"));
        // iDepotType=2 lists the products taken off sale.
        Assert.Contains("下架台灯", await b.Get("VipUser/depot_commodity.aspx?iDepotType=2"));
        // This post goes from the depot page held after the Get above, whose Button2 puts the
        // product back on sale.
        Assert.Contains("alert('设置成功')", await b.PostBack(new Dictionary<string, string> { ["YX_CH"] = lamp.ToString(), ["Button2"] = "上架" }));
        Assert.Contains("下架台灯", await b.Get("VipUser/selling_commodity.aspx"));

        await b.Get("VipUser/depot_commodity.aspx");
        // Both ids are ticked, but only the member's own product is deleted.
        await b.PostBack(new Dictionary<string, string> { ["YX_CH"] = $"{lamp},{other}", ["submitdel"] = "删除" });
        Assert.Equal(0, Int($"select count(*) from YX_Product where YX_ID={lamp}"));
        Assert.Equal(1, Int($"select count(*) from YX_Product where YX_ID={other}"));
    }

    [Fact]
    public async Task OnSaleButtonsAndDeleteLeaveAnotherMembersProductAndPictureAlone()
    {
        var s = await Seed();
        int other = Product("别人的推荐", s[Buyer]);
        // The id in the file name keeps the path unique for this product.
        string pic = $"YX_UpFile/Small/other{other}.gif", file = Path.Combine(shop.Root, "web", pic);
        shop.Exec($"update YX_Product set YX_Spic='{pic}' where YX_ID={other}");
        File.WriteAllBytes(file, Gif);
        var b = await shop.LogIn(Seller);
        // Reloads the selling page before each postback so the form is fresh, then returns
        // YX_sptj|YX_zt for the other member's product.
        async Task<string> Press(string button, string text)
        {
            await b.Get("VipUser/selling_commodity.aspx");
            await b.PostBack(new Dictionary<string, string> { ["YX_CH"] = other.ToString(), [button] = text });
            return string.Join("|", Row($"select YX_sptj,YX_zt from YX_Product where YX_ID={other}"));
        }
        try
        {
            // Recommending, taking off sale and withdrawing a recommendation all leave another
            // member's product as it was. The "1|0" after YX_sptj is set shows the withdrawal did
            // not clear it.
            Assert.Equal("0|0", await Press("Button1", "推荐"));
            Assert.Equal("0|0", await Press("Button2", "下架"));
            shop.Exec($"update YX_Product set YX_sptj=1 where YX_ID={other}");
            Assert.Equal("1|0", await Press("Button5", "取消推荐"));
            await Press("submit22", "删除");
            // Deleting another member's product leaves its picture on disk.
            Assert.True(File.Exists(file));
            // The member's own product goes with its picture.
            shop.Exec($"update YX_Product set YX_UserId={s[Seller]} where YX_ID={other}");
            await b.Get("VipUser/selling_commodity.aspx");
            await b.PostBack(new Dictionary<string, string> { ["YX_CH"] = other.ToString(), ["submit22"] = "删除" });
            // The picture is removed together with the member's own product.
            Assert.False(File.Exists(file));
        }
        finally { File.Delete(file); }
    }

    [Fact]
    public async Task ListLongerThanAPageIsPagedInTheChosenOrder()
    {
        var s = await Seed();
        for (int i = 1; i <= 12; i++)   // oldest first: 分页01 .. 分页12
            Product($"分页{i:00}", s[Pages], ",YX_Addtime", $",getdate()-0.{13 - i:00}");
        var b = await shop.LogIn(Pages);
        string[] Names(string html) => Regex.Matches(html, @"分页\d\d").Select(m => m.Value).ToArray();
        var html = await b.Get("VipUser/selling_commodity.aspx");
        // By default the list is oldest first, ten to a page.
        Assert.Equal(Enumerable.Range(1, 10).Select(i => $"分页{i:00}"), Names(html));
        Assert.Contains("共 12 条记录　第 1/2 页", html);
        // Raises the pager's postback event for page 2.
        html = await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "WebPager1", ["__EVENTARGUMENT"] = "2" });
        Assert.Equal(new[] { "分页11", "分页12" }, Names(html));
        Assert.Contains("第 2/2 页", html);
        // iorder=2 sorts newest first.
        Assert.Equal(new[] { "分页12", "分页11", "分页10" }, Names(await b.Get("VipUser/selling_commodity.aspx?iorder=2")).Take(3));
        html = await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "WebPager1", ["__EVENTARGUMENT"] = "2" });
        Assert.Equal(new[] { "分页02", "分页01" }, Names(html));   // newest first keeps its order on page 2
    }

    [Fact]
    public async Task ProductsPutUpWithinOneSecondAreAllPaged()
    {
        var s = await Seed();
        // The 2 ms pause separates the posting times by milliseconds, so several products can
        // share one second.
        for (int i = 1; i <= 11; i++) { Product($"同秒{i:00}", s[Fast]); await Task.Delay(2); }   // posting time: getdate()
        var b = await shop.LogIn(Fast);
        await b.Get("VipUser/selling_commodity.aspx");
        var html = await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "WebPager1", ["__EVENTARGUMENT"] = "2" });
        // Page 2 must hold exactly the eleventh product: with ten to a page, none is repeated or
        // skipped.
        Assert.Equal(new[] { "同秒11" }, Regex.Matches(html, @"同秒\d\d").Select(m => m.Value));
    }

    [Fact]
    public async Task MemberChangesAStoredQuantityAndZeroIsRefused()
    {
        var s = await Seed();
        int lamp = Product("仓库台灯", s[Store]);
        var b = await shop.LogIn(Store);
        // Finds the postback target of the link whose text follows it in the last page the browser
        // got; &#39; is the HTML-encoded apostrophe.
        string Link(string text) => Regex.Match(b.Html, @"__doPostBack\(&#39;([^&]+)&#39;,&#39;&#39;\)"">" + text).Groups[1].Value;
        await b.Get("VipUser/depot_commodity.aspx");
        // Clicking the edit link puts the row into edit mode, which renders the quantity box.
        await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = Link("修改数量") });
        // The box's full control name is read from the edit row, because it carries the grid's row
        // prefix.
        var box = Regex.Match(b.Html, @"name=""([^""]*TextBox1)""").Groups[1].Value;
        await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = Link("保存"), [box] = "7" });
        Assert.Equal(7, Int($"select YX_KcNum from YX_Product where YX_ID={lamp}"));
        // A quantity of 0 is refused with an alert.
        Assert.Contains("alert('数量不能为0,请填写正确')", await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = Link("保存"), [box] = "0" }));
        // The quantity saved before is still in place.
        Assert.Equal(7, Int($"select YX_KcNum from YX_Product where YX_ID={lamp}"));
    }

    [Fact]
    public async Task SoldAndBoughtItemsAreFilteredByDateAndState()
    {
        var s = await Seed();
        const string cols = "YX_OrderFormID,YX_ProName,YX_UserID,YX_ReUserID,YX_SumPrice,YX_OrderStart,YX_OrderDate,YX_Ok";
        // Seller sells both orders to Buyer. The earlier one has state 2 and the later one state
        // 5, so date and state filters each drop one of them.
        shop.Insert("YX_OrderForm", cols, $"'T1',N'早卖的壶',{s[Seller]},{s[Buyer]},30,2,'2024-03-10 10:00:00',1");
        shop.Insert("YX_OrderForm", cols, $"'T2',N'晚卖的碗',{s[Seller]},{s[Buyer]},40,5,'2025-11-20 10:00:00',1");
        bool[] Shown(string html) => new[] { html.Contains("早卖的壶"), html.Contains("晚卖的碗") };

        var seller = await shop.LogIn(Seller);
        Assert.Equal(new[] { true, true }, Shown(await seller.Get("VipUser/sold_commodity.aspx")));
        // A start year with a month keeps only the later order.
        Assert.Equal(new[] { false, true }, Shown(await seller.Get("VipUser/sold_commodity.aspx?fr_year=2025&fr_month=11")));
        Assert.Equal(new[] { true, true }, Shown(await seller.Get("VipUser/sold_commodity.aspx?fr_year=2025")));   // the year counts only with a month
        // An end year with a month keeps only the earlier order.
        Assert.Equal(new[] { true, false }, Shown(await seller.Get("VipUser/sold_commodity.aspx?to_year=2024&to_month=6")));
        // start filters on YX_OrderStart, here keeping only the state 5 order.
        Assert.Equal(new[] { false, true }, Shown(await seller.Get("VipUser/sold_commodity.aspx?start=5")));

        var buyer = await shop.LogIn(Buyer);
        Assert.Equal(new[] { true, true }, Shown(await buyer.Get("VipUser/bought_commodity.aspx")));
        Assert.Equal(new[] { false, true }, Shown(await buyer.Get("VipUser/bought_commodity.aspx?fr_year=2025")));   // here the year counts alone
        // An end day alone is enough here to drop the later order.
        Assert.Equal(new[] { true, false }, Shown(await buyer.Get("VipUser/bought_commodity.aspx?to_day=15")));
        // Posts the search form with start and end years, which keeps only the earlier order.
        Assert.Equal(new[] { true, false }, Shown(await buyer.Submit(new Dictionary<string, string>
            { ["fr_year"] = "2024", ["to_year"] = "2024", ["Button2"] = "搜索" })));
        // Seller bought nothing, so Seller's bought list shows neither order.
        Assert.Equal(new[] { false, false }, Shown(await seller.Get("VipUser/bought_commodity.aspx")));
    }

    [Fact]
    public async Task DateRangeOverAMonthAndYearEndFindsItsOrderAndTheTitleIsShownAsText()
    {
        var s = await Seed();
        // An order from Pages to Fast dated inside the range below, which runs across a month end
        // and a year end.
        shop.Insert("YX_OrderForm", "YX_OrderFormID,YX_ProName,YX_UserID,YX_ReUserID,YX_SumPrice,YX_OrderStart,YX_OrderDate,YX_Ok", $"'T3',N'跨年的灯',{s[Pages]},{s[Fast]},50,2,'2025-12-30 10:00:00',1");
        const string range = "fr_year=2025&fr_month=11&fr_day=25&to_year=2026&to_month=1&to_day=5";
        // The same checks run on the sold list for the seller and the bought list for the buyer.
        foreach (var (name, page) in new[] { (Pages, "sold_commodity"), (Fast, "bought_commodity") })
        {
            var b = await shop.LogIn(name);
            Assert.Contains("跨年的灯", await b.Get($"VipUser/{page}.aspx?{range}"));
            // A title filter with markup must be echoed HTML-encoded, never as live tags.
            var html = await b.Get($"VipUser/{page}.aspx?sTitle=" + Uri.EscapeDataString("<b>x</b>"));
            Assert.Contains("&lt;b&gt;x&lt;/b&gt;", html);
            Assert.DoesNotContain("<b>x</b>", html);
        }
    }

    [Fact]
    public async Task FinishedAuctionIsListedForItsBiddersOnceMarkedEnded()
    {
        var s = await Seed();
        // An auction (YX_Progmfs 1) posted ten days back with YX_Proyxq 7, old enough to be over.
        int vase = shop.Insert("YX_Product", "YX_ProductName,YX_UserId,YX_ProPrice,YX_KcNum,YX_Proyxq,YX_Progmfs,YX_Addtime", $"N'结束的拍卖',{s[Seller]},100,1,7,1,getdate()-10");
        shop.Insert("YX_PaiPai", "YX_ProID,YX_ReUserID,YX_ReUserCj", $"{vase},{s[Buyer]},110");
        // Bidder's 120 is above Buyer's 110, so Bidder leads and Buyer is out.
        shop.Insert("YX_PaiPai", "YX_ProID,YX_ReUserID,YX_ReUserCj", $"{vase},{s[Bidder]},120");
        var buyer = await shop.LogIn(Buyer);
        // Before the auction is marked as ended, Buyer's list of finished auctions does not show
        // it.
        Assert.DoesNotContain("结束的拍卖", await buyer.Get("VipUser/buyover_commodity.aspx"));
        await shop.NewBrowser().Get($"ShowProduct.aspx?YX_MID={vase}");   // the product page marks ended auctions
        Assert.Equal(1, Int($"select YX_paimaizt from YX_Product where YX_ID={vase}"));
        var html = await buyer.Get("VipUser/buyover_commodity.aspx");
        Assert.Contains("结束的拍卖", html);
        // Buyer's row shows Buyer's own bid and the out label.
        Assert.Contains("<td>110</td>", html);
        Assert.Contains("<td>出局</td>", html);
        // Bidder's list shows the leading label.
        Assert.Contains("<td>领先</td>", await (await shop.LogIn(Bidder)).Get("VipUser/buyover_commodity.aspx"));
    }

    [Fact]
    public async Task ComplaintListsArePagedSwitchedAndDeletable()
    {
        var s = await Seed();
        // Twelve complaints: the first filed by Buyer and the other eleven by Checked.
        for (int i = 1; i <= 12; i++) shop.Insert("YX_ts", "YX_TsContent,YX_UserID", $"N'投诉{i:00}',{s[i == 1 ? Buyer : Checked]}");
        var b = await shop.LogIn(Checked);
        string[] Names(string html) => Regex.Matches(html, @"投诉\d\d").Select(m => m.Value).ToArray();
        var html = await b.Get("VipUser/law_list.aspx");
        // Page one runs newest first, from 12 down to 03, ten rows in all.
        Assert.Equal(Enumerable.Range(3, 10).Reverse().Select(i => $"投诉{i:00}"), Names(html));
        // Page two holds 02 and 01, including Buyer's complaint.
        Assert.Equal(new[] { "投诉02", "投诉01" }, Names(await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "WebPager1", ["__EVENTARGUMENT"] = "2" })));
        // LinkButton2 switches to the second list, which also starts with the newest complaint.
        html = await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "LinkButton2" });
        Assert.Contains("<h3>投诉列表二</h3>", html);
        Assert.Equal("投诉12", Names(html)[0]);
        // Switching back to list one returns to page 2, as the delete of 02 below shows.
        await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "LinkButton1" });
        // DataGrid1$ctl01$ctl00 is the delete control in the grid's first data row.
        await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "DataGrid1$ctl01$ctl00" });   // delete the first row of page 2
        Assert.Equal(0, Int("select count(*) from YX_ts where YX_TsContent=N'投诉02'"));
        // The page is rendered again after the delete and now holds only 01.
        Assert.Equal(new[] { "投诉01" }, Names(b.Html));
        await b.PostBack(new Dictionary<string, string> { ["__EVENTTARGET"] = "DataGrid1$ctl01$ctl00" });   // another member's complaint
        // Buyer's complaint survives the delete.
        Assert.Equal(1, Int("select count(*) from YX_ts where YX_TsContent=N'投诉01'"));
    }

    [Fact]
    public async Task MemberFilesTheIdentityCheckWithAPhotoOnce()
    {
        var s = await Seed();
        // A visitor who is not logged in is told to log in first.
        Assert.Contains("alert('请先登录')", await shop.NewBrowser().Get("VipUser/Vipuser_Tuihuo.aspx"));
        var b = await shop.LogIn(Checked);
        await b.Get("VipUser/Vipuser_Tuihuo.aspx");
        // cIdentitycardType carries the identity number, and the photo is posted as the file
        // upload.
        var html = await b.SubmitFile(new Dictionary<string, string> { ["sName"] = "孙实名", ["cIdentitycardType"] = "110101199001011234", ["Button1"] = "提交认证" }, "photo", "id.gif", Gif);
        Assert.Contains("认证资料已提交", html);
        // Columns in order: real name, identity number, picture path, check state.
        var row = Row($"select YX_UserTname,YX_User_icd,YX_sfzpic,YX_Authentication from YX_UserInfo where YX_UserID={s[Checked]}");
        var file = Path.Combine(shop.Root, "web", row[2].ToString());
        try { Assert.Equal(Gif, File.ReadAllBytes(file)); }
        finally { File.Delete(file); }
        // After filing, the check state is 2.
        Assert.Equal("孙实名|110101199001011234|2", $"{row[0]}|{row[1]}|{row[3]}");
        Assert.StartsWith("YX_UpFile/Usercard/", row[2].ToString());
        // Once the state is set to 1 in the database, the page refuses to take the check again.
        shop.Exec($"update YX_UserInfo set YX_Authentication=1 where YX_UserID={s[Checked]}");
        Assert.Contains("alert('你已经是认证店铺会员')", await b.Get("VipUser/Vipuser_Tuihuo.aspx"));
    }
}
