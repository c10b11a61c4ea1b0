/*
 * Exercises the admin catalogue pages through a fresh Browser per test and checks the database
 * after each action. The class tree's stored shape is read back by Row and Order and checked as a
 * whole by AssertTreeConsistent after adds, up/down swaps, moves and deletes. That shape is the
 * parent, the comma-joined ancestor path, depth, root, child count, pre-order number, and
 * previous/next sibling links. Move opens the move page before posting it back, so the page's
 * hidden state goes with the chosen target. Because the tests share one database, top-level
 * siblings and orders include classes made by other tests, so assertions use relative orders or
 * values read from the table.
 */
using Xunit;

namespace Shop.Tests;

/// <summary>Admin catalogue: the product class tree, a class's products, brands, manufacturers, field sets, attributes.</summary>
[Collection("shop")]
public class CatalogueTests(ShopFixture shop)
{
    /// <summary>
    /// Page paths are relative to the site root, under this admin folder.
    /// </summary>
    const string P = "Admin/YX_Product/";

    int Id(string name) => Convert.ToInt32(shop.Scalar($"select YX_ID from YX_ProductClass where YX_ClassName=N'{name}'"));

    /// <summary>parent|path|depth|root|child|prev|next of a class.</summary>
    string Row(int id) => shop.Scalar($"select cast(YX_ParentID as nvarchar)+'|'+YX_ParentPath+'|'+cast(YX_DePath as nvarchar)+'|'+cast(YX_RootID as nvarchar)+'|'+cast(YX_Child as nvarchar)+'|'+cast(YX_PrevID as nvarchar)+'|'+cast(YX_NextID as nvarchar) from YX_ProductClass where YX_ID={id}").ToString();

    /// <summary>
    /// The class's position in the whole tree's pre-order, counted from 1.
    /// </summary>
    int Order(int id) => Convert.ToInt32(shop.Scalar($"select YX_OrderID from YX_ProductClass where YX_ID={id}"));

    /// <summary>The whole tree keeps its rules: orders 1..n in pre-order, paths, depths, roots, child counts and sibling links.</summary>
    void AssertTreeConsistent()
    {
        // Rows are read in YX_OrderID order, so the list is the tree as the stored orders lay it
        // out.
        var rows = shop.Rows("select YX_ID,YX_ParentID,YX_ParentPath,YX_DePath,YX_RootID,YX_Child,YX_OrderID,YX_PrevID,YX_NextID from YX_ProductClass order by YX_OrderID")
            .Select(r => (id: (int)r[0], parent: (int)r[1], path: (string)r[2], depth: (int)r[3], root: (int)r[4], child: (int)r[5], order: (int)r[6], prev: (int)r[7], next: (int)r[8])).ToList();
        // Orders must be exactly 1..n, with no gaps or repeats.
        Assert.Equal(Enumerable.Range(1, rows.Count), rows.Select(x => x.order));
        var byId = rows.ToDictionary(x => x.id);
        var expected = new List<int>();
        // Sibling order here is the stored order, so comparing the walk with the rows proves that
        // each class's whole subtree comes directly after it.
        void Walk(int parent) { foreach (var c in rows.Where(x => x.parent == parent)) { expected.Add(c.id); Walk(c.id); } }
        Walk(0);
        Assert.Equal(expected, rows.Select(x => x.id));
        foreach (var x in rows)
        {
            // Top-level classes get a default tuple whose fields are never read, since every use
            // below tests parent == 0 first.
            var p = x.parent == 0 ? default : byId[x.parent];
            // A parent with path "0,5" and id 9 gives its child the path "0,5,9"; a top-level
            // class's path is "0".
            Assert.Equal(x.parent == 0 ? "0" : p.path + "," + p.id, x.path);
            Assert.Equal(x.parent == 0 ? 0 : p.depth + 1, x.depth);
            // A top-level class is its own root; every other class takes its parent's root.
            Assert.Equal(x.parent == 0 ? x.id : p.root, x.root);
            Assert.Equal(rows.Count(c => c.parent == x.id), x.child);
            var sibs = rows.Where(c => c.parent == x.parent).Select(c => c.id).ToList();
            int i = sibs.IndexOf(x.id);
            // Siblings are linked in stored order, with 0 marking the first's previous and the
            // last's next. Top-level siblings include every test's top-level classes.
            Assert.Equal(i == 0 ? 0 : sibs[i - 1], x.prev);
            Assert.Equal(i == sibs.Count - 1 ? 0 : sibs[i + 1], x.next);
        }
    }

    async Task<string> Move(Browser b, int id, string target)
    {
        await b.Get(P + $"Move_Class.aspx?YX_MID={id}");
        var f = new Dictionary<string, string> { ["Button1"] = "移动" };
        // A null target sends no classroot2 at all, since PostBack adds only the hidden fields and
        // the ones given.
        if (target != null) f["classroot2"] = target;
        return await b.PostBack(f);
    }

    [Fact]
    public async Task AddedClassesGoAfterTheirParentsWholeSubtree()
    {
        var b = shop.NewBrowser();
        int a = await shop.AddClass(0, "数码"), c = await shop.AddClass(0, "服装"), a1 = await shop.AddClass(a, "相机");
        int a11 = await shop.AddClass(a1, "单反"), a2 = await shop.AddClass(a, "镜头");
        // The class's previous link depends on top-level classes from earlier tests, so it is read
        // from the table; its next link is the class added after it.
        Assert.Equal($"0|0|0|{a}|2|{Convert.ToInt32(shop.Scalar($"select YX_PrevID from YX_ProductClass where YX_ID={a}"))}|{c}", Row(a));
        Assert.Equal($"{a}|0,{a}|1|{a}|1|0|{a2}", Row(a1));
        Assert.Equal($"{a1}|0,{a},{a1}|2|{a}|0|0|0", Row(a11));
        Assert.Equal($"{a}|0,{a}|1|{a}|0|{a1}|0", Row(a2));
        // The class added last comes before the second top-level class, because a new class goes
        // after its parent's whole subtree: a1, a11, a2, then c.
        Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { a1, a11, a2, c }.Select(x => Order(x) - Order(a)));
        AssertTreeConsistent();
        var html = await b.Get(P + "YX_AddClass.aspx?YX_SF=Manage");
        // The manage list indents by depth and follows the same pre-order.
        Assert.True(html.IndexOf("<b>数码</b>") < html.IndexOf("|—相机") && html.IndexOf("|——单反") < html.IndexOf("|—镜头") && html.IndexOf("|—镜头") < html.IndexOf("<b>服装</b>"));
    }

    [Fact]
    public async Task TakenClassNameIsRefused()
    {
        var b = shop.NewBrowser();
        await shop.AddClass(0, "图书");
        await b.Get(P + "YX_AddClass.aspx");
        // Adding at the top level under a name already taken is refused.
        var html = await b.PostBack(new Dictionary<string, string> { ["classroot"] = "0", ["ClassName"] = "图书", ["Button1"] = "添加" });
        Assert.Contains("alert('该分类名称已经存在！返回请从新填写！')", html);
        // Only the first class with that name exists.
        Assert.Equal(1, Convert.ToInt32(shop.Scalar("select count(*) from YX_ProductClass where YX_ClassName=N'图书'")));
    }

    [Fact]
    public async Task ClassIsEditedAndANonNumericIdGoesToTheErrorPage()
    {
        var b = shop.NewBrowser();
        int id = await shop.AddClass(0, "玩具");
        await b.Get(P + $"YX_EditClaas.aspx?YX_MID={id}");   // opened without a Referer, as from a bookmark
        Assert.Contains("value=\"玩具\"", b.Html);
        // PostBack keeps the edit page's hidden state and replaces the name, keywords and text.
        var html = await b.PostBack(new Dictionary<string, string> { ["ClassName"] = "童玩", ["Keys_Words"] = "积木", ["content1"] = "儿童玩具", ["Button1"] = "修改" });
        Assert.Contains("alert('操作成功！')", html);
        Assert.Equal("童玩|积木|儿童玩具", shop.Scalar($"select YX_ClassName+'|'+YX_KeysWord+'|'+YX_ClassTxt from YX_ProductClass where YX_ID={id}"));
        // Follow sends a Referer; a non-numeric id gets the error text.
        Assert.Contains("参数错误", await b.Follow(P + "YX_EditClaas.aspx?YX_MID=x1"));
    }

    [Fact]
    public async Task ClassEditKeepsItsKeywordsAndReturnsToTheClassList()
    {
        var b = shop.NewBrowser();
        int id = await shop.AddClass(0, "灯具");
        shop.Exec($"update YX_ProductClass set YX_KeysWord=N'台灯', YX_ClassTxt=N'照明' where YX_ID={id}");
        await b.Follow(P + $"YX_EditClaas.aspx?YX_MID={id}");
        // Submit also posts the keyword and text fields as the form shows them, so a change to the
        // name alone leaves the other two as they were.
        var html = await b.Submit(new Dictionary<string, string> { ["ClassName"] = "灯饰", ["Button1"] = "修改" });
        Assert.Contains("location.href='YX_AddClass.aspx?YX_SF=Manage'", html);
        Assert.Equal("灯饰|台灯|照明", shop.Scalar($"select YX_ClassName+'|'+YX_KeysWord+'|'+YX_ClassTxt from YX_ProductClass where YX_ID={id}"));
    }

    [Fact]
    public async Task MovingUpAndDownSwapsSiblingsWithTheirSubtrees()
    {
        var b = shop.NewBrowser();
        int a = await shop.AddClass(0, "家电"), a1 = await shop.AddClass(a, "冰箱"), c = await shop.AddClass(0, "厨具"), c1 = await shop.AddClass(c, "锅"), c2 = await shop.AddClass(c, "碗");
        // Orders are compared relative to the first class, because other tests' classes come
        // before it.
        int start = Order(a);
        await b.Get(P + "YX_AddClass.aspx?YX_SF=Manage");
        // The expected string is built from b.Current before Follow runs, so it names the manage
        // page. That page is also the Referer Follow sends, and the reply's script returns to it.
        Assert.Contains("location.href=\"" + b.Current, await b.Follow(P + $"YX_UDClass.aspx?Dic=Up&YX_MID={c}"));
        // c moves up with both children and takes the position a held; a's subtree moves after it.
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, new[] { c, c1, c2, a, a1 }.Select(x => Order(x) - start));
        AssertTreeConsistent();
        await b.Follow(P + $"YX_UDClass.aspx?Dic=Down&YX_MID={c1}");
        // Moving c1 down swaps it with c2 inside c's subtree.
        Assert.Equal(new[] { 0, 1, 2 }, new[] { c, c2, c1 }.Select(x => Order(x) - start));
        AssertTreeConsistent();
        await b.Follow(P + $"YX_UDClass.aspx?Dic=Down&YX_MID={c}");
        // c moves down past a's whole subtree, keeping its children's new order.
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, new[] { a, a1, c, c2, c1 }.Select(x => Order(x) - start));
        AssertTreeConsistent();
        // The first child cannot go up, the last cannot go down: nothing changes.
        await b.Follow(P + $"YX_UDClass.aspx?Dic=Up&YX_MID={c2}");
        await b.Follow(P + $"YX_UDClass.aspx?Dic=Down&YX_MID={c1}");
        // The last two classes stay at relative positions 3 and 4.
        Assert.Equal(new[] { 3, 4 }, new[] { c2, c1 }.Select(x => Order(x) - start));
    }

    [Fact]
    public async Task ClassesWhoseIdsShareLeadingDigitsKeepApartWhenMoved()
    {
        var b = shop.NewBrowser();
        // z = a × 10, so with a = 57 it is 570, an id whose text begins with a's.
        int a = await shop.AddClass(0, "书法"), a1 = await shop.AddClass(a, "毛笔"), a2 = await shop.AddClass(a, "篆刻"), y = await shop.AddClass(0, "绘画"), t = await shop.AddClass(0, "碑帖"), z = a * 10;
        void Renumber(int from, int to)
        {
            // Gives a childless class a new id, also moves its root when the class was its own
            // root, and repoints any next link that named it.
            shop.Exec($"update YX_ProductClass set YX_ID={to}, YX_RootID=case YX_RootID when {from} then {to} else YX_RootID end where YX_ID={from}");
            shop.Exec($"update YX_ProductClass set YX_NextID={to} where YX_NextID={from}");
        }
        // 绘画 takes the id a0 and 篆刻 the id a10: their children's paths "0,a0" and "0,a,a10" start with those of 书法's and
        // 毛笔's ("0,a" and "0,a,a1"), and have a "0," inside; for a = 57, 风景's path "0,570,571" holds "0,57" inside too.
        Renumber(y, z);
        // The new class's path starts with the renumbered id, e.g. "0,570".
        int z1 = await shop.AddClass(z, "油画");
        await shop.AddClass(z1, "风景");
        // The arguments are evaluated left to right, so the old id of a2 is passed as from before
        // a2 takes the new value a1 × 10.
        Renumber(a2, a2 = a1 * 10);
        await shop.AddClass(a2, "印章");
        await b.Get(P + "YX_AddClass.aspx?YX_SF=Manage");
        // The manage page is opened first, so the down move has a page to return to.
        await b.Follow(P + $"YX_UDClass.aspx?Dic=Down&YX_MID={a}");
        AssertTreeConsistent();
        // 毛笔 to the top and back; a0's tree under it; 毛笔 (under 书法) to 碑帖; a0 to the top, after 书法's tree; 毛笔 and
        // then 碑帖 last under 书法, not after a0's tree; 书法 under 油画 (in a0's tree).
        foreach (var (id, to) in new[] { (a1, 0), (a1, a), (z, a1), (a1, t), (z, 0), (a1, a), (t, a), (a, z1) })
        {
            // Each move must report success and leave a consistent tree, which checks that path
            // matching keeps the look-alike ids apart.
            Assert.Contains("操作成功", await Move(b, id, to.ToString()));
            AssertTreeConsistent();
        }
    }

    [Fact]
    public async Task MovingUnderAnotherParentCarriesTheSubtreeAndKeepsPathsAndDepths()
    {
        var b = shop.NewBrowser();
        int a = await shop.AddClass(0, "运动"), a1 = await shop.AddClass(a, "球类"), a11 = await shop.AddClass(a1, "足球"), a2 = await shop.AddClass(a, "跑步");
        int c = await shop.AddClass(0, "户外"), c1 = await shop.AddClass(c, "露营"), c11 = await shop.AddClass(c1, "帐篷");
        // A child class goes last under a deeper parent of another tree, its children with it.
        Assert.Contains("操作成功", await Move(b, a1, c1.ToString()));
        // a1 goes last under c1, after c11: path 0,c,c1, depth 2, root c, one child, previous c11,
        // no next.
        Assert.Equal($"{c1}|0,{c},{c1}|2|{c}|1|{c11}|0", Row(a1));
        // Its child follows it one level deeper, at depth 3 under root c.
        Assert.Equal($"{a1}|0,{c},{c1},{a1}|3|{c}|0|0|0", Row(a11));
        // a keeps its previous link (read back from itself), now has only a2 as a child, and still
        // links on to c.
        Assert.Equal($"0|0|0|{a}|1|{Row(a).Split('|')[5]}|{c}", Row(a));
        AssertTreeConsistent();
        // A top-level class moves into another tree with its children.
        Assert.Contains("操作成功", await Move(b, a, a1.ToString()));
        // a goes last under a1, after a11, and takes depth 3 and root c.
        Assert.Equal($"{a1}|0,{c},{c1},{a1}|3|{c}|1|{a11}|0", Row(a));
        Assert.Equal($"{a}|0,{c},{c1},{a1},{a}|4|{c}|0|0|0", Row(a2));
        AssertTreeConsistent();
        // Back to the top level: the class goes last, and its former siblings keep their counts.
        Assert.Contains("操作成功", await Move(b, a, "0"));
        // Only the first five parts are compared, because a's sibling links depend on other tests'
        // top-level classes.
        Assert.Equal($"0|0|0|{a}|1", string.Join("|", Row(a).Split('|').Take(5)));
        Assert.Equal($"{a}|0,{a}|1|{a}|0|0|0", Row(a2));
        // a's subtree goes to the end: a2 takes position n and a takes n − 1.
        Assert.Equal(Convert.ToInt32(shop.Scalar("select count(*) from YX_ProductClass")) - 1, Order(a));
        AssertTreeConsistent();
    }

    [Fact]
    public async Task MovesThatBreakTheTreeAreRefused()
    {
        var b = shop.NewBrowser();
        int a = await shop.AddClass(0, "食品"), a1 = await shop.AddClass(a, "零食"), a11 = await shop.AddClass(a1, "饼干");
        // Each refused move must leave the class as it was, as the check after the four cases
        // shows.
        Assert.Contains("alert('请选择移动到的分类')", await Move(b, a1, null));
        Assert.Contains("alert('不能把栏目移动到本身')", await Move(b, a1, a1.ToString()));
        // A class may not move under its own descendant.
        Assert.Contains("alert('您不能指定该分类的下属分类作为所属分类')", await Move(b, a1, a11.ToString()));
        // Moving a11 to a, an ancestor that is not its parent, is refused too.
        Assert.Contains("alert('不能把栏目移动到自身分类')", await Move(b, a11, a.ToString()));
        Assert.Equal($"{a}|0,{a}|1|{a}|1|0|0", Row(a1));
        AssertTreeConsistent();
    }

    [Fact]
    public async Task MovingATopLevelClassToTheTopIsRefusedAndLeavesItsSiblingsLinked()
    {
        var b = shop.NewBrowser();
        int a = await shop.AddClass(0, "园艺");
        await shop.AddClass(0, "宠物");
        // A refused top-level move must also leave the top-level sibling links intact.
        Assert.Contains("alert('不允许一级分类移动到一级分类')", await Move(b, a, "0"));
        AssertTreeConsistent();
    }

    [Fact]
    public async Task LeafIsDeletedWithItsProductsButAParentIsNot()
    {
        var b = shop.NewBrowser();
        int a = await shop.AddClass(0, "家具"), a1 = await shop.AddClass(a, "桌子"), a2 = await shop.AddClass(a, "椅子");
        shop.Exec($"insert into YX_Product (YX_ProductName, YX_Class) values (N'方桌', {a1})");
        // A class that still has children is not deleted.
        Assert.Contains("不能删除该栏目", await b.Get(P + $"YX_AddClass.aspx?YX_SF=Del&YX_MID={a}"));
        await b.Get(P + $"YX_AddClass.aspx?YX_SF=Del&YX_MID={a1}");
        // Deleting a leaf also deletes its products.
        Assert.Equal(0, Convert.ToInt32(shop.Scalar($"select count(*) from YX_Product where YX_Class={a1}")));
        // The parent's child count drops to 1.
        Assert.Equal($"0|0|0|{a}|1", string.Join("|", Row(a).Split('|').Take(5)));
        // The remaining child is now both first and last, so both of its links are 0.
        Assert.Equal($"{a}|0,{a}|1|{a}|0|0|0", Row(a2));
        AssertTreeConsistent();
    }

    [Fact]
    public async Task ClassProductsArePagedByLinkAndDropdownAndActedOn()
    {
        var b = shop.NewBrowser();
        int a = await shop.AddClass(0, "箱包"), other = await shop.AddClass(0, "钟表");
        // The other class's product is the oldest, so a list of every product would show it on page 2.
        shop.Exec($"insert into YX_Product (YX_ProductName, YX_Class) values (N'手表', {other})");
        // The numbers are zero-padded, so a check for "包03" cannot match inside "包23".
        for (int i = 1; i <= 23; i++) shop.Exec($"insert into YX_Product (YX_ProductName, YX_Class) values (N'包{i:00}', {a})");
        var html = await b.Get(P + $"Admin_ClassPro.aspx?flag=0&YX_MID={a}");
        // The list comes newest first: page 1 holds 包23 but not 包03, and page 2 ends with 包01.
        Assert.Contains("当前页：第1/2页", html);
        Assert.Contains("包23", html);
        Assert.DoesNotContain("包03", html);
        var next = System.Text.RegularExpressions.Regex.Match(html, "id=\"next\" href=\"([^\"]*)\"").Groups[1].Value;
        // Only the last path segment of the decoded next link is kept and joined to P, whatever
        // path the href gives.
        html = await b.Get(P + System.Net.WebUtility.HtmlDecode(next).Split('/').Last());
        Assert.Contains("当前页：第2/2页", html);
        Assert.Contains("包01", html);
        Assert.DoesNotContain("手表", html);
        await b.Get(P + $"Admin_ClassPro.aspx?flag=0&YX_MID={a}");
        // Setting __EVENTTARGET to the page dropdown posts it as its automatic postback would.
        html = await b.PostBack(new Dictionary<string, string> { ["iPage"] = "2", ["__EVENTTARGET"] = "iPage" });
        Assert.Contains("包03", html);
        Assert.DoesNotContain("手表", html);
        int p1 = Convert.ToInt32(shop.Scalar("select YX_ID from YX_Product where YX_ProductName=N'包01'"));
        // Ticking one product and running action 0 verifies it.
        await b.PostBack(new Dictionary<string, string> { ["YX_CH"] = p1.ToString(), ["DropDownList1"] = "0", ["Button2"] = "执行" });
        Assert.Equal(1, Convert.ToInt32(shop.Scalar($"select YX_Veri from YX_Product where YX_ID={p1}")));
        // flag=2 lists only verified products: 包01 is shown and 包02 is not.
        Assert.Contains("包01", await b.Get(P + $"Admin_ClassPro.aspx?flag=2&YX_MID={a}"));
        Assert.DoesNotContain("包02", b.Html);
        await b.Get(P + $"Admin_ClassPro.aspx?flag=1&YX_MID={a}");
        // Paging the flag=1 list by dropdown keeps YX_fla=1 in its links.
        Assert.Matches("id=\"start\" href=\"[^\"]*YX_fla=1&amp;", await b.PostBack(new Dictionary<string, string> { ["iPage"] = "2", ["__EVENTTARGET"] = "iPage" }));
        foreach (var (tick, option) in new[] { (p1.ToString(), "8"), (null, "0") })   // 全部删除 with a box ticked, 审核 with none: nothing to run
        {
            var f = new Dictionary<string, string> { ["DropDownList1"] = option, ["Button2"] = "执行" };
            if (tick != null) f["YX_CH"] = tick;
            // In both cases nothing changes and all 23 products are still listed.
            Assert.Contains("共有23条记录", await b.PostBack(f));
        }
        await b.PostBack(new Dictionary<string, string> { ["DropDownList1"] = "9", ["Button2"] = "执行" });   // 一键审核 with no box ticked
        // After action 9, none of the class's products is left unverified.
        Assert.Equal(0, Convert.ToInt32(shop.Scalar($"select count(*) from YX_Product where YX_Veri=0 and YX_Class={a}")));
    }

    [Fact]
    public async Task BrandIsListedByClassAndEdited()
    {
        var b = shop.NewBrowser();
        int a = await shop.AddClass(0, "乐器"), c = await shop.AddClass(0, "音响");
        // The brand's class is stored as text, in the same form the page posts.
        shop.Exec($"insert into YX_PinPai (YX_PinPaiName, YX_ClassID, YX_pinpaipic, YX_panpaitj, YX_panpaicontent) values (N'雅马哈', '{a}', '', 1, N'')");
        int id = Convert.ToInt32(shop.Scalar("select YX_ID from YX_PinPai where YX_PinPaiName=N'雅马哈'"));
        // RetPinpai answers with the class's brands as XML elements.
        Assert.Contains("<YX_PinPaiName>雅马哈</YX_PinPaiName>", await b.Get(P + $"RetPinpai.aspx?state={a}"));
        var html = await b.Get(P + $"YX_EditPinPai.aspx?YX_MID={id}");
        Assert.Contains($"<option value={a}  selected=selected  >", html);
        Assert.DoesNotContain("multiple", html);   // one class, as the product form reads it
        // The name includes an apostrophe, and RadioButton2 stores the recommended flag as 0.
        html = await b.PostBack(new Dictionary<string, string> { ["TextBox1"] = "雅马哈's乐器", ["classroot"] = $"{c}", ["imgUrl"] = "/UpFile/yamaha.jpg", ["tj"] = "RadioButton2", ["TextBox2"] = "日本品牌", ["Button3"] = "修改" });
        Assert.Contains("alert('操作成功！')", html);
        // The apostrophe is stored as posted, with every edited column read back at once.
        Assert.Equal($"雅马哈's乐器|{c}|/UpFile/yamaha.jpg|0|日本品牌", shop.Scalar($"select YX_PinPaiName+'|'+YX_ClassID+'|'+YX_pinpaipic+'|'+cast(YX_panpaitj as nvarchar)+'|'+YX_panpaicontent from YX_PinPai where YX_ID={id}"));
    }

    [Fact]
    public async Task BrandIsAddedWithItsClassListedAndDeleted()
    {
        var b = shop.NewBrowser();
        int a = await shop.AddClass(0, "腕表");
        Assert.DoesNotContain("multiple", await b.Get(P + "AdminPPai.aspx"));   // one class: the product form reads a brand by its class
        // RadioButton1 stores the flag as 1.
        Assert.Contains("操作成功", await b.Submit(new Dictionary<string, string> { ["TextBox1"] = "天梭's", ["classroot"] = $"{a}", ["imgUrl"] = "/UpFile/t.jpg", ["tj"] = "RadioButton1", ["TextBox2"] = "瑞士", ["Button1"] = "添加" }));
        // The apostrophe is doubled inside the SQL literal to find the stored name.
        int id = Convert.ToInt32(shop.Scalar("select YX_ID from YX_PinPai where YX_PinPaiName=N'天梭''s'"));
        Assert.Equal($"{a}|/UpFile/t.jpg|1|瑞士", shop.Scalar($"select YX_ClassID+'|'+YX_pinpaipic+'|'+cast(YX_panpaitj as nvarchar)+'|'+YX_panpaicontent from YX_PinPai where YX_ID={id}"));
        var html = await b.Get(P + "AdminPPai.aspx?YX_FS=admin");
        // The admin list shows the brand, its class name and a tick for the flag.
        Assert.Contains("<td>天梭's</td><td>腕表</td><td>√</td>", html);
        Assert.Contains("<YX_PinPaiName>天梭's</YX_PinPaiName>", await b.Get(P + $"RetPinpai.aspx?state={a}"));
        Assert.Contains($"YX_EditPinPai.aspx?YX_MID={id}", html);
        await b.Follow(P + $"AdminPPai.aspx?Stat=Ok&YX_MID={id}");
        Assert.Equal(0, Convert.ToInt32(shop.Scalar($"select count(*) from YX_PinPai where YX_ID={id}")));
    }

    [Fact]
    public async Task ManufacturerIsAddedListedEditedAndDeleted()
    {
        var b = shop.NewBrowser();
        foreach (var name in new[] { "华强厂", "东风厂" })
        {
            await b.Get(P + "YX_Facturer.aspx?YX_SF=Add");
            // tj "on" ticks the recommended box, which the list then shows as a tick.
            Assert.Contains("操作成功", await b.PostBack(new Dictionary<string, string> { ["YX_fcname"] = name, ["YX_fctel"] = "0755-1", ["YX_fctxt"] = "备注", ["tj"] = "on", ["Button1"] = "添加" }));
        }
        int id = Convert.ToInt32(shop.Scalar("select YX_ID from YX_Factory where YX_Fac_Name=N'华强厂'"));
        Assert.Contains("华强厂", await b.Get(P + "YX_Facturer.aspx?YX_SF=Admin"));
        Assert.Contains("√", b.Html);
        await b.Follow(P + $"YX_Edit.aspx?YX_MID={id}");
        Assert.Contains("value=\"0755-1\"", b.Html);
        Assert.Contains("checked=\"checked\"", b.Html);
        // PostBack posts no tj, so the box reads as unticked and YX_Tj is stored as 0.
        await b.PostBack(new Dictionary<string, string> { ["YX_fcname"] = "华强电子厂", ["YX_fcaddr"] = "深圳", ["YX_fctel"] = "0755-2", ["YX_fctxt"] = "", ["Button1"] = "修改" });
        Assert.Equal("华强电子厂|深圳|0755-2|0", shop.Scalar($"select YX_Fac_Name+'|'+YX_Fac_Addr+'|'+YX_Fac_Tel+'|'+cast(YX_Tj as nvarchar) from YX_Factory where YX_ID={id}"));
        Assert.Contains("参数错误", await b.Follow(P + "YX_Edit.aspx?YX_MID=abc"));
        await b.Get(P + $"YX_Facturer.aspx?Stat=Ok&YX_MID={id}");
        Assert.Equal(0, Convert.ToInt32(shop.Scalar($"select count(*) from YX_Factory where YX_ID={id}")));
        int id2 = Convert.ToInt32(shop.Scalar("select YX_ID from YX_Factory where YX_Fac_Name=N'东风厂'"));
        await b.Get(P + "YX_Facturer.aspx?YX_SF=Admin");
        // The ticked list is comma-joined and includes a non-numeric entry; the valid id is still
        // deleted.
        await b.PostBack(new Dictionary<string, string> { ["YX_CH"] = $"{id2},x", ["Button2"] = "删除选中的厂商" });
        Assert.Equal(0, Convert.ToInt32(shop.Scalar($"select count(*) from YX_Factory where YX_ID={id2}")));
    }

    [Fact]
    public async Task FieldSetIsAddedEditedAndDeletedButNotTheDefaultOne()
    {
        var b = shop.NewBrowser();
        await b.Get(P + "addziduan.aspx");
        Assert.Contains("默认类型", b.Html);
        Assert.Contains("操作成功", await b.PostBack(new Dictionary<string, string> { ["zdname"] = "书籍", ["zd1"] = "作者", ["zd2"] = "出版社", ["Button1"] = "添加" }));
        int id = Convert.ToInt32(shop.Scalar("select YX_ID from YX_Product_ziduan where zdname=N'书籍'"));
        Assert.Contains("出版社", await b.Get(P + "addziduan.aspx"));
        await b.Get(P + $"Edit_ziduan.aspx?YX_ID={id}");
        Assert.Contains("value=\"作者\"", b.Html);
        // zd2 is emptied and zd10 set, and the stored row keeps that shape.
        await b.PostBack(new Dictionary<string, string> { ["zdname"] = "图书", ["zd1"] = "作者", ["zd2"] = "", ["zd10"] = "页数", ["Button1"] = "修改" });
        Assert.Equal("图书|作者||页数", shop.Scalar($"select zdname+'|'+zd1+'|'+zd2+'|'+zd10 from YX_Product_ziduan where YX_ID={id}"));
        // Field set 1 is the default one and cannot be deleted.
        Assert.Contains("alert('该商品类型是默认的类型不能删除')", await b.Get(P + "addziduan.aspx?Flag=Del&YX_ID=1"));
        await b.Get(P + $"addziduan.aspx?Flag=Del&YX_ID={id}");
        // Of the two ids, only the default one is left.
        Assert.Equal("1", shop.Scalar("select count(*) from YX_Product_ziduan where YX_ID in (1, " + id + ")").ToString());
    }

    [Fact]
    public async Task AttributeIsEditedUnderItsClassParameters()
    {
        var b = shop.NewBrowser();
        int a = await shop.AddClass(0, "鞋子");
        // Parameter names have parent 0, and values point to their name.
        shop.Exec($"insert into YX_prosx (YX_ClassID, YX_ParentID, YX_Name, YX_Check) values ({a}, 0, N'尺码', 0)");
        shop.Exec($"insert into YX_prosx (YX_ClassID, YX_ParentID, YX_Name, YX_Check) values ({a}, 0, N'颜色', 0)");
        int size = Convert.ToInt32(shop.Scalar("select YX_ID from YX_prosx where YX_Name=N'尺码'")), color = Convert.ToInt32(shop.Scalar("select YX_ID from YX_prosx where YX_Name=N'颜色'"));
        shop.Exec($"insert into YX_prosx (YX_ClassID, YX_ParentID, YX_Name, YX_Check) values ({a}, {size}, N'红', 0)");
        int red = Convert.ToInt32(shop.Scalar("select YX_ID from YX_prosx where YX_Name=N'红'"));
        var html = await b.Get(P + $"YX_editprosx.aspx?YX_id={red}&YX_Mid={a}");
        // The edit page preselects the value's name as its parent.
        Assert.Contains($"<option value={size} selected=selected>", html);
        Assert.Contains("value=\"红\"", html);
        // Renames the value with an apostrophe and moves it under the other name.
        Assert.Contains("操作成功", await b.PostBack(new Dictionary<string, string> { ["TextBox1"] = "红's", ["classroot"] = color.ToString(), ["Button3"] = "修改" }));
        Assert.Equal($"红's|{color}", shop.Scalar($"select YX_Name+'|'+cast(YX_ParentID as nvarchar) from YX_prosx where YX_ID={red}"));
    }

    [Fact]
    public async Task AttributeNamesAndValuesAreAddedForAPickedClassListedAndDeleted()
    {
        var b = shop.NewBrowser();
        int a = await shop.AddClass(0, "背包");
        string list = P + $"YX_prosx.aspx?YX_FS=admin&YX_MID={a}";
        await b.Get(P + "YX_prosx.aspx");
        // Picking a class and pressing the button leads to that class's parameter list.
        await b.PostBack(new Dictionary<string, string> { ["classroot"] = a.ToString(), ["Button1"] = "管理参数" });
        Assert.EndsWith(list, b.Current.PathAndQuery);
        // Parent 0 adds a parameter name, and the next post adds a value under that name.
        Assert.Contains("操作成功", await b.PostBack(new Dictionary<string, string> { ["classroot"] = "0", ["TextBox1"] = "材质", ["Button2"] = "添加" }));
        int name = Convert.ToInt32(shop.Scalar("select YX_ID from YX_prosx where YX_Name=N'材质'"));
        await b.Get(list);
        await b.PostBack(new Dictionary<string, string> { ["classroot"] = name.ToString(), ["TextBox1"] = "真皮's", ["Button2"] = "添加" });
        int value = Convert.ToInt32(shop.Scalar("select YX_ID from YX_prosx where YX_Name=N'真皮''s'"));
        Assert.Equal($"{a}|{name}", shop.Scalar($"select cast(YX_ClassID as nvarchar)+'|'+cast(YX_ParentID as nvarchar) from YX_prosx where YX_ID={value}"));
        var html = await b.Get(list);
        // The name is listed in bold before its value, with the apostrophe HTML-escaped.
        Assert.True(html.IndexOf("<b>材质</b>") < html.IndexOf("├真皮&#39;s"));
        Assert.Contains($"YX_editprosx.aspx?YX_id={value}&YX_Mid={a}", html);
        // Deleting the name also removes its value, leaving no parameters for the class.
        await b.Follow(P + $"YX_prosx.aspx?Stat=Del&YX_MID={a}&YX_id={name}");
        Assert.Equal(0, Convert.ToInt32(shop.Scalar($"select count(*) from YX_prosx where YX_ClassID={a}")));
    }
}
