/*
 * Checks the admin product pages: adding a product with rank prices and custom fields, the product
 * list with its filters, shelf action and paging, the low-stock list, editing, stock changes,
 * deleting, gifts, out-of-stock notices, skins and picture uploads. AddProduct opens the add page
 * and posts a filled form, and Upload posts a file. Both go through a Browser whose current page
 * the later Submit and PostBack calls act on. Results are checked in the returned HTML, in the
 * database through Int, Text and Ids, and on disk under shop.Root.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Shop.Tests;

/// <summary>Admin products: adding with rank prices and custom fields, the list with its filters and paging, the low-stock
/// list, editing, stock, deleting; gifts, out-of-stock notices, product page skins, picture uploads.</summary>
[Collection("shop")]
public class ProductTests(ShopFixture shop)
{
    /// <summary>
    /// Path prefix of the product admin pages, relative to the site.
    /// </summary>
    const string P = "Admin/YX_Product/";
    /// <summary>
    /// Picture bytes posted by the upload tests and compared with what the site serves back.
    /// </summary>
    static readonly byte[] Gif = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7");

    int Int(string sql) => Convert.ToInt32(shop.Scalar(sql));
    string Text(string sql) => shop.Scalar(sql)?.ToString();
    int Pid(string name) => Int($"select YX_ID from YX_Product where YX_ProductName=N'{name}'");
    /// <summary>
    /// Counts the YX_CH checkboxes, which the list renders one per product row.
    /// </summary>
    static int Rows(string html) => Regex.Matches(html, @"name=""YX_CH""").Count;

    /// <summary>
    /// Returns the first column of each row as ints, in the query's order.
    /// </summary>
    List<int> Ids(string sql) => shop.Rows(sql).Select(r => Convert.ToInt32(r[0])).ToList();

    /// <summary>Fills the add form (opened with query) as a browser posts it; more sets or removes fields.</summary>
    async Task<string> AddProduct(Browser b, int cls, string name, int stock, Dictionary<string, string> more = null, string query = "")
    {
        await b.Get(P + "AddProduct.aspx" + query);
        // Default form: price 100, stock taken from the argument, and the flag fields CH10 and CH8
        // preset; Button1 picks the add action.
        var f = new Dictionary<string, string> { [""] = null, ["classroot"] = cls.ToString(), ["CH2"] = name, ["CH13"] = "100", ["CH12"] = stock.ToString(), ["CH10"] = "0", ["CH8"] = "1", ["Button1"] = "添加商品" };
        // Entries from more overwrite the defaults key by key.
        foreach (var kv in more ?? new()) f[kv.Key] = kv.Value;
        return await b.Submit(f);
    }

    async Task<string> Upload(Browser b, string page, string name, byte[] content, string type)
    {
        await b.Get(P + page);
        // Posts the file under the FileUpload1 field with Button1 as the action.
        return await b.SubmitFile(new Dictionary<string, string> { ["Button1"] = "上传" }, "FileUpload1", name, content, type);
    }

    [Fact]
    public async Task AddedProductKeepsRankPricesFieldSetNamesAndValues()
    {
        var b = shop.NewBrowser();
        int cls = await shop.AddClass(0, "相机类");
        // The rank has discount 85, and the add form shows it as the starting value of that rank's
        // CH_X field.
        shop.Exec("insert into YX_UserRank (YX_Rankname, YX_Zk) values (N'金牌会员', 85)");
        shop.Exec("insert into YX_Product_ziduan (zdname, zd1, zd2) values (N'相机参数', N'像素', N'颜色')");
        int set = Int("select YX_ID from YX_Product_ziduan where zdname=N'相机参数'"), gold = Int("select YX_ID from YX_UserRank where YX_Rankname=N'金牌会员'");
        var html = await b.Get(P + $"AddProduct.aspx?TypeId={set}");
        Assert.Matches(@"value=""像素"" name=""zdname1""", html);
        Assert.Matches($@"金牌会员：</span><input type=""text"" value=""85"" name=""CH_X{gold}""", html);
        var ranks = Ids("select YX_ID from YX_UserRank order by YX_ID");
        var f = new Dictionary<string, string> { ["zdvalue1"] = "2400万", ["zdvalue2"] = "黑", ["JF"] = "20", ["CH9"] = "台", ["CH14"] = "on", ["CH16"] = "on", ["CH17"] = null, ["imgUrl"] = "YX_UpFile/Small/a.gif" };
        // Each rank gets its own price, 1000 minus its id, so the saved list shows which price
        // went to which rank; ranks 1 and 3, for example, give "999,997".
        foreach (int r in ranks) f["CH_X" + r] = (1000 - r).ToString();
        Assert.Contains("添加商品成功！", await AddProduct(b, cls, "单反甲", 3, f, $"?TypeId={set}"));
        int id = Pid("单反甲");
        // YX_ProDZ stores the rank prices comma-joined in rank id order.
        Assert.Equal(string.Join(",", ranks.Select(r => 1000 - r)), Text($"select YX_ProDZ from YX_Product where YX_ID={id}"));
        // Reads many columns in one concatenated string; the third custom field name is empty
        // because the field set defines only two.
        Assert.Equal($"像素=2400万|颜色=黑||20|台|{cls}|1|1|0|0|3|YX_UpFile/Small/a.gif",
            Text($"select zdname1+'='+zdvalue1+'|'+zdname2+'='+zdvalue2+'|'+zdname3+'|'+cast(YX_JF as nvarchar)+'|'+YX_ProDw+'|'+cast(YX_Class as nvarchar)+'|'+cast(YX_Sm as nvarchar)+'|'+cast(YX_TPrice as nvarchar)+'|'+cast(YX_display as nvarchar)+'|'+cast(YX_Veri as nvarchar)+'|'+cast(YX_KcNum as nvarchar)+'|'+YX_Spic from YX_Product where YX_ID={id}"));
    }

    [Fact]
    public async Task NonNumericRankPriceIsRefusedAndNothingAdded()
    {
        var b = shop.NewBrowser();
        int cls = await shop.AddClass(0, "价格类");
        // A non-numeric rank price is refused with an alert and no row is written.
        Assert.Contains("alert('不是数字，返回请认真填写')", await AddProduct(b, cls, "错价商品", 1, new() { ["CH_X1"] = "九十" }));
        Assert.Equal(0, Int("select count(*) from YX_Product where YX_ProductName=N'错价商品'"));
    }

    [Fact]
    public async Task ProductGoesOnlyIntoALowestClass()
    {
        var b = shop.NewBrowser();
        int parent = await shop.AddClass(0, "家电类");
        await shop.AddClass(parent, "冰箱类");
        // Class 0 means no class was chosen, and a class that has children is refused; only a
        // class with no children can hold products.
        Assert.Contains("alert('请重新选择分类！')", await AddProduct(b, 0, "无类商品", 1));
        Assert.Contains("alert('不能在该根分类，它不是最底层的分类！请重新选择！')", await AddProduct(b, parent, "根类商品", 1));
        Assert.Equal(0, Int("select count(*) from YX_Product where YX_ProductName in (N'无类商品', N'根类商品')"));
    }

    [Fact]
    public async Task ChoosingAClassOnTheAddFormOpensTheFormForIt()
    {
        var b = shop.NewBrowser();
        int cls = await shop.AddClass(0, "文具");
        // Pulls the URL expression from the page's load(id) script, so the test follows the same
        // URL the class picker would.
        var js = Regex.Match(await b.Get(P + "AddProduct.aspx"), @"function load\(id\) \{ location.href = (.*?); \}").Groups[1].Value;
        // Replaces the quoted "+ id +" join with the class id and trims the outer quotes, so "X" +
        // id + "Y" becomes X followed by the id and then Y.
        await b.Follow(P + Regex.Replace(js, @"""\s*\+\s*id\s*\+\s*""", cls.ToString()).Trim('"'));
        Assert.Equal(System.Net.HttpStatusCode.OK, b.Status);
        Assert.Contains($"<option value={cls} selected", b.Html);
    }

    [Fact]
    public async Task ListFiltersByClassSubtreeBrandAndShelfAndPutsCheckedOnShelf()
    {
        var b = shop.NewBrowser();
        int parent = await shop.AddClass(0, "乐器类"), child = await shop.AddClass(parent, "钢琴类");
        // The brand belongs to the child class, so the add form opened for that class offers it.
        shop.Exec($"insert into YX_PinPai (YX_PinPaiName, YX_ClassID) values (N'星海', '{child}')");
        int brand = Int("select YX_ID from YX_PinPai where YX_PinPaiName=N'星海'");
        Assert.Contains($@"value=""{brand}"">星海</option>", await b.Get(P + $"AddProduct.aspx?YX_ID={child}"));
        await AddProduct(b, child, "立式钢琴", 2, new() { ["DropDownList2"] = brand.ToString() }, $"?YX_ID={child}");
        await AddProduct(b, child, "电钢琴", 2);
        // Filtering by the parent class lists products from its whole subtree, here the two in the
        // child class.
        string list = P + $"AddProduct.aspx?YX_FS=Admin&classroot={parent}";
        var html = await b.Get(list);
        Assert.Equal(2, Rows(html));
        Assert.Contains("<td>立式钢琴</td><td>钢琴类</td><td>星海</td>", html);
        Assert.Equal(1, Rows(await b.Get(list + $"&pinpai={brand}")));
        // Neither product is in shelf state 2 yet, so the list is empty.
        Assert.Equal(0, Rows(await b.Get(list + "&YX_fla=2")));
        // Action 0 applied to the ticked product moves it into state 2 and leaves the other
        // product in state 1.
        await b.PostBack(new Dictionary<string, string> { ["YX_CH"] = Pid("立式钢琴").ToString(), ["DropDownList1"] = "0", ["Button2"] = "执行" });
        Assert.Contains("<td>立式钢琴</td>", html = await b.Get(list + "&YX_fla=2"));
        Assert.Equal(1, Rows(html));
        Assert.Contains("<td>电钢琴</td>", html = await b.Get(list + "&YX_fla=1"));
        Assert.Equal(1, Rows(html));
        await b.PostBack(new Dictionary<string, string> { ["DropDownList1"] = "0", ["Button2"] = "执行" });   // no box ticked: nothing to run
        // With nothing ticked the page returns to the unfiltered list.
        Assert.EndsWith("AddProduct.aspx?YX_FS=Admin", b.Current.ToString());
    }

    [Fact]
    public async Task ListPagesTwentyAtATimeByLinkAndByDropDown()
    {
        var b = shop.NewBrowser();
        int cls = await shop.AddClass(0, "分页类");
        // Inserts 21 rows directly, one more than a page holds, so a second page exists.
        for (int i = 1; i <= 21; i++) shop.Exec($"insert into YX_Product (YX_ProductName, YX_Class) values (N'分页{i:00}', {cls})");
        var html = await b.Get(P + $"AddProduct.aspx?YX_FS=Admin&classroot={cls}");
        Assert.Equal(20, Rows(html));
        Assert.Contains("当前页：第1/2页</span>　<span id=\"Label2\">共有21条记录　20/页", html);
        Assert.DoesNotContain("分页21", html);
        var next = Regex.Match(html, @"id=""next"" href=""([^""]+)""").Groups[1].Value;
        Assert.Contains("ipage=2", next);
        // The href is HTML-encoded, so it is decoded and its leading slash dropped to keep it
        // relative.
        html = await b.Get(System.Net.WebUtility.HtmlDecode(next).TrimStart('/'));
        Assert.Equal(1, Rows(html));
        Assert.Contains("<td>分页21</td>", html);
        Assert.Contains("当前页：第2/2页", html);
        await b.Get(P + $"AddProduct.aspx?YX_FS=Admin&classroot={cls}");
        // Picking page 2 from the iPage drop-down posts back and shows the same single product as
        // the link did.
        html = await b.PostBack(new Dictionary<string, string> { ["iPage"] = "2", ["__EVENTTARGET"] = "iPage" });
        Assert.Equal(1, Rows(html));
        Assert.Contains("当前页：第2/2页", html);
    }

    [Fact]
    public async Task LowStockListShowsProductsUnderFive()
    {
        var b = shop.NewBrowser();
        int cls = await shop.AddClass(0, "库存类");
        await AddProduct(b, cls, "少货商品", 4);
        // Stock 4 is listed and stock 5 is not, so the limit is strictly below 5.
        await AddProduct(b, cls, "多货商品", 5);
        var html = await b.Get(P + "BJ_Product.aspx");
        Assert.Contains("<td>少货商品</td><td>库存类</td><td>4</td>", html);
        Assert.DoesNotContain("多货商品", html);
        // The total comes from the database because other tests in the shared fixture also add
        // low-stock products.
        Assert.Contains($"共有{Int("select count(*) from YX_Product where YX_KcNum<5")}条记录", html);
    }

    [Fact]
    public async Task EditShowsAndSavesTheFlags()
    {
        var b = shop.NewBrowser();
        await AddProduct(b, await shop.AddClass(0, "修改类"), "修改商品", 1, new() { ["CH14"] = "on", ["CH16"] = "on" });
        int id = Pid("修改商品");
        var html = await b.Get(P + $"YX_Edit_Pro.aspx?YX_MID={id}");
        Assert.Contains(@"id=""CH16"" type=""checkbox"" name=""CH16"" checked=""checked""", html);
        Assert.Contains(@"id=""CH15"" type=""checkbox"" name=""CH15"" />", html);
        Assert.Contains("alert('操作成功！')", await b.Submit(new Dictionary<string, string> { ["CH16"] = null, ["CH15"] = "on", ["Button1"] = "修改" }));
        Assert.Equal("0|1|1|1", Text($"select cast(YX_TPrice as nvarchar)+'|'+cast(YX_Tj as nvarchar)+'|'+cast(YX_Sm as nvarchar)+'|'+cast(YX_display as nvarchar) from YX_Product where YX_ID={id}"));
    }

    [Fact]
    public async Task StockIsShownChangedAndABadIdRefused()
    {
        var b = shop.NewBrowser();
        await AddProduct(b, await shop.AddClass(0, "补货类"), "补货商品", 40000);   // stock and id past 32767
        // Moves the product's id up by 40000 so that both the id and the stock are past that
        // limit.
        int id = Pid("补货商品") + 40000;
        shop.Exec($"update YX_Product set YX_ID={id} where YX_ID={id - 40000}");
        try
        {
            Assert.Contains(@"value=""40000"" name=""Edit_Num""", await b.Get(P + $"Edit_Num.aspx?YX_FS=Admin_KC&YX_MID={id}"));
            Assert.Contains("alert('操作成功！')", await b.PostBack(new Dictionary<string, string> { ["Edit_Num"] = "50000", ["Button3"] = "修改" }));
            Assert.Equal(50000, Int($"select YX_KcNum from YX_Product where YX_ID={id}"));
        }
        finally { shop.Exec($"update YX_Product set YX_ID={id - 40000} where YX_ID={id}"); }
        // A non-numeric id is refused with the bad-parameter alert.
        Assert.Contains("alert('非法参数')", await b.Get(P + "Edit_Num.aspx?YX_FS=Admin_KC&YX_MID=x1"));
    }

    [Fact]
    public async Task DeletingAProductRemovesItAndItsUploadedPicture()
    {
        var b = shop.NewBrowser();
        // The upload answers with script that fills the parent form's imgUrl; its saved name is
        // digits with the lowercased extension, even though the sent name has several dots.
        var pic = Regex.Match(await Upload(b, "YX_Upfile.aspx", "shop.small.gif", Gif, "image/gif"), @"parent\.document\.form1\.imgUrl\.value='(YX_UpFile/Small/\d+\.gif)'").Groups[1].Value;
        string file = Path.Combine(shop.Root, "web", pic);
        Assert.True(File.Exists(file));
        await AddProduct(b, await shop.AddClass(0, "删除类"), "删除商品", 1, new() { ["imgUrl"] = pic });
        // Deleting through the stock page redirects to the product list and also removes the
        // picture file.
        await b.Get(P + $"Edit_Num.aspx?YX_FS=Del&YX_MID={Pid("删除商品")}");
        Assert.EndsWith("AddProduct.aspx?YX_FS=Admin", b.Current.ToString());
        Assert.Equal(0, Int("select count(*) from YX_Product where YX_ProductName=N'删除商品'"));
        Assert.False(File.Exists(file));
    }

    [Fact]
    public async Task UploadedPictureIsServedAndOtherTypesRefused()
    {
        var b = shop.NewBrowser();
        // An upper-case GIF extension is accepted and stored as .gif under the big-picture folder.
        var pic = Regex.Match(await Upload(b, "YX_Upfile2.aspx", "big.GIF", Gif, "image/gif"), @"parent\.document\.form1\.imgUrl2\.value='(YX_UpFile/Big/\d+\.gif)'").Groups[1].Value;
        // The file is served back byte for byte, then deleted so the folder count below starts
        // clean.
        try { Assert.Equal(Gif, await b.GetBytes(pic)); }
        finally { File.Delete(Path.Combine(shop.Root, "web", pic)); }
        var before = Directory.GetFiles(Path.Combine(shop.Root, "web/YX_UpFile/Big")).Length;
        // A text file is refused with an alert that returns to the upload page, and the folder
        // gains no file.
        Assert.Contains("alert('图片只支持－－－gif|jpg|jpeg|bmp');location.href='YX_Upfile2.aspx'", await Upload(b, "YX_Upfile2.aspx", "a.txt", Gif, "text/plain"));
        Assert.Equal(before, Directory.GetFiles(Path.Combine(shop.Root, "web/YX_UpFile/Big")).Length);
    }

    [Fact]
    public async Task GiftIsAddedListedEditedAndDeleted()
    {
        var b = shop.NewBrowser();
        var pic = Regex.Match(await Upload(b, "YX_Upfile3.aspx", "cup.gift.jpg", Gif, "image/jpeg"), @"imgUrl2\.value='(YX_UpFile/Small/\d+\.jpg)'").Groups[1].Value;
        // Only the returned path is needed, so the uploaded file is removed at once.
        File.Delete(Path.Combine(shop.Root, "web", pic));
        await b.Get(P + "AdminLp.aspx?Flag=Add");
        Assert.Contains("alert('操作成功！')", await b.Submit(new Dictionary<string, string> { ["t1"] = "保温杯", ["imgUrl2"] = pic, ["t3"] = "35.5", ["t4"] = "300", ["t5"] = "8", ["Content1"] = "不锈钢", ["Button1"] = "添加" }));
        int id = Int("select YX_ID from YX_Lp where YX_LpName=N'保温杯'");
        Assert.Contains($"<td>{id}</td><td>保温杯</td><td>35.5</td><td>300</td><td>8</td>", await b.Get(P + "AdminLp.aspx"));
        var html = await b.Get(P + $"YX_EditLp.aspx?YX_MID={id}");
        Assert.Contains($@"value=""{pic}""", html);
        Assert.Contains(">不锈钢</textarea>", html);
        // The edit page posts its content field as content1, not Content1 as on the add page.
        Assert.Contains("alert('操作成功！')", await b.Submit(new Dictionary<string, string> { ["t1"] = "大保温杯", ["t5"] = "6", ["content1"] = "加大", ["Button1"] = "修改" }));
        Assert.Equal($"大保温杯|{pic}|6|加大", Text($"select YX_LpName+'|'+YX_LpPic+'|'+cast(YX_LpNum as nvarchar)+'|'+cast(YX_LpContent as nvarchar) from YX_Lp where YX_ID={id}"));
        // The gift list deletes with YX_fs=Del, and the edit page also deletes, with YX_FS=Del,
        // the gift inserted next.
        Assert.Contains("alert('删除成功')", await b.Get(P + $"AdminLp.aspx?YX_fs=Del&YX_MID={id}"));
        shop.Exec("insert into YX_Lp (YX_LpName) values (N'旧礼品')");
        Assert.Contains("alert('操作成功！')", await b.Get(P + $"YX_EditLp.aspx?YX_FS=Del&YX_MID={Int("select YX_ID from YX_Lp where YX_LpName=N'旧礼品'")}"));
        Assert.Equal(0, Int("select count(*) from YX_Lp where YX_LpName in (N'大保温杯', N'旧礼品')"));
    }

    [Fact]
    public async Task OutOfStockNoticesAreListedNewestFirstAndDeleted()
    {
        var b = shop.NewBrowser();
        // Inserted out of date order so the page's sorting is what puts them newest first.
        foreach (var day in new[] { "2030-01-02", "2030-01-03", "2030-01-01" }) shop.Exec($"insert into QueHuo (addtime) values ('{day} 10:00:00')");
        var ids = Ids("select YX_ID from QueHuo order by addtime desc");
        var html = await b.Get(P + "AdminQueHuo.aspx");
        // The page's checkbox ids must come in the same order as the database sorted newest first.
        Assert.Equal(ids, Regex.Matches(html, @"name=""YX_CH"" value=""(\d+)""").Select(m => int.Parse(m.Groups[1].Value)).ToList());
        Assert.Contains("alert('操作成功')", await b.Get(P + $"AdminQueHuo.aspx?YX_FS=Del&YX_MID={ids[0]}"));
        await b.Get(P + "AdminQueHuo.aspx");
        // The "x" between two ids is skipped and both ticked notices are deleted.
        Assert.Contains("alert('操作成功')", await b.PostBack(new Dictionary<string, string> { ["YX_CH"] = $"{ids[1]},x,{ids[2]}", ["Button1"] = "删除选中的登记" }));
        Assert.Equal(0, Int("select count(*) from QueHuo"));
    }

    [Fact]
    public async Task SkinIsAddedEditedMadeTheOnlyDefaultAndDeleted()
    {
        var b = shop.NewBrowser();
        await b.Get(P + "YX_AdminTemp.aspx?YX_FS=Add");
        Assert.Contains("alert('增加成功')", await b.PostBack(new Dictionary<string, string> { ["TextBox1"] = "蓝色风格", ["TextBox2"] = "skin2", ["botton"] = "保存" }));
        // Another skin is marked default after the new one is added, so setting the new one must
        // clear it.
        shop.Exec("insert into yx_proskin (yx_skinname, yx_skincontent, YX_default) values (N'旧默认', N'skin1', 1)");
        int id = Int("select YX_id from yx_proskin where yx_skinname=N'蓝色风格'");
        Assert.Contains($"<td>{id}</td><td>蓝色风格</td><td>skin2</td><td>否</td>", await b.Get(P + "YX_AdminTemp.aspx"));
        Assert.Contains(@"value=""蓝色风格""", await b.Get(P + $"YX_AdminTemp.aspx?YX_FS=Edit&YX_MID={id}"));
        Assert.Contains("alert('修改成功')", await b.PostBack(new Dictionary<string, string> { ["TextBox1"] = "深蓝风格", ["TextBox2"] = "skin3", ["botton"] = "保存" }));
        // The SZ action makes this skin the default, and afterwards it is the only default skin.
        var html = await b.Get(P + $"YX_AdminTemp.aspx?YX_FS=SZ&YX_MID={id}");
        Assert.Contains($"<td>{id}</td><td>深蓝风格</td><td>skin3</td><td>默认</td>", html);
        Assert.Equal(1, Int("select count(*) from yx_proskin where YX_default=1"));
        await b.Get(P + $"YX_AdminTemp.aspx?YX_FS=Del&YX_MID={id}");
        Assert.Equal(0, Int($"select count(*) from yx_proskin where YX_id={id}"));
    }
}
