/*
 * Checks the product, shop, reply and member-info pages as a visitor, the buyer and the seller see
 * them. Seed and SeedMarked each insert their rows once per run through ShopFixture.Once. The
 * first gives a seller and a buyer with shops and goods. The second gives a member whose name and
 * messages contain HTML markup, so tests can check that pages print such text encoded. Logged-in
 * browsers come from ShopFixture.LogIn, using the password that Seed hashes. Messages and replies
 * are posted through the Message and Reply helpers. The tests then query the database directly to
 * confirm what was saved and what was not.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Shop.Tests;

/// <summary>The product page (ShowProduct), a member's shop page (showShop), the seller's reply pages (YX_ProVotere,
/// YX_ShopVotere) and a member's public info (infouser), with their message and favourite rules.</summary>
[Collection("shop")]
public class ShopPagesTests(ShopFixture shop)
{
    /// <summary>
    /// These names are both log-in names for ShopFixture.LogIn and the text that pages print.
    /// ShopOf and the infouser links escape them.
    /// </summary>
    const string Seller = "店主老王", Buyer = "顾客小李";
    /// <summary>
    /// The keys of the Seed rows. ShopId is the seller's shop; the buyer's shop id is not kept.
    /// </summary>
    sealed record Ids(int SellerId, int BuyerId, int ShopId, int Camera, int Vase);

    /// <summary>A seller with a shop (a shop class, a link to the buyer's shop), a fixed-price camera with brand, attribute,
    /// skin and a sale, an auction vase with a bid; a buyer with a shop of its own.</summary>
    Task<Ids> Seed() => shop.Once("ShopPages", async () =>
    {
        const string user = "YX_User,YX_UserPassWd,YX_UserEmail,YX_UserQQ,YX_Area,YX_UserTname,YX_LoginNum,YX_LoginIP";
        // Both members store the hash of "pw", which is LogIn's default password, so LogIn(Seller)
        // and LogIn(Buyer) succeed.
        string pw = ShopFixture.Md5("pw");
        // The area value '1,4' is what the shop and info pages print as the place text asserted
        // later. Insert is given YX_UserID because this table's key has that name.
        int seller = shop.Insert("YX_UserInfo", user, $"N'{Seller}','{pw}','w@shop.localhost','12345','1,4',N'王掌柜',7,'10.0.0.9'", "YX_UserID");
        int buyer = shop.Insert("YX_UserInfo", user, $"N'{Buyer}','{pw}','l@shop.localhost','54321','3,6',N'李顾客',1,''", "YX_UserID");
        int shopId = shop.Insert("YX_Shop", "YX_ShopUserID,YX_ShopName,YX_Notice,YX_ShopContent,YX_ADdisplay,YX_ADtitle",
            $"{seller},N'老王数码店',N'新店开张八折',N'专营相机',1,N'老王广告'", "YX_ShopID");
        // The buyer's own shop is the one the seller's shop links to on the next line. The shop
        // page is expected to show that link with the shop's name.
        shop.Insert("YX_Shop", "YX_ShopUserID,YX_ShopName", $"{buyer},N'小李杂货铺'", "YX_ShopID");
        shop.Insert("YX_ShopLink", "YX_UserID,YX_SetUsername", $"{seller},N'{Buyer}'");
        // The shop class holds one product, the camera, so the shop page shows the count (1).
        int cls = shop.Insert("YX_ShopClass", "YX_ClassName,YX_UserID", $"N'店内相机',{seller}");
        int brand = shop.Insert("YX_PinPai", "YX_PinPaiName", "N'留言牌'");
        // The attribute rows form a tree. Parent 0 marks the attribute name, and the child holds
        // the value. The product stores the child's id as text in YX_Prosxid, and the page prints
        // the name and the value together.
        int color = shop.Insert("YX_prosx", "YX_ParentID,YX_Name", "0,N'机身颜色'");
        int black = shop.Insert("YX_prosx", "YX_ParentID,YX_Name", $"{color},N'磨砂黑'");
        // The skin content becomes the stylesheet name `procss/skinblue.css` on the product page.
        // The key column here is YX_id.
        int skin = shop.Insert("yx_proskin", "yx_skinname,yx_skincontent", "N'蓝','skinblue'", "YX_id");
        // The camera has price 99.5, stock 8 and 2 sold. Only the camera sets YX_sptj, and the
        // shop page lists it while leaving out the vase.
        int camera = shop.Insert("YX_Product", "YX_ProductName,YX_PinPai,YX_UserId,YX_shopclassid,YX_ProPrice,YX_KcNum,YX_XSNum,YX_Proyxq,YX_sptj,YX_Prosxid,YX_proskin,YX_ProCon",
            $"N'铺中相机',{brand},{seller},{cls},99.5,8,2,30,1,'{black}',{skin},N'相机简介'");
        // The vase sets YX_Progmfs, and the product page shows it as an auction with 100 as its
        // starting price.
        int vase = shop.Insert("YX_Product", "YX_ProductName,YX_UserId,YX_ProPrice,YX_KcNum,YX_Proyxq,YX_Progmfs,YX_Projjpd",
            $"N'竞拍瓷瓶',{seller},100,1,7,1,5");
        // YX_OrderDis 0 here, while the marked member's own order uses 1. The product page shows
        // this buyer's contact as hidden and the quantity as 2.
        shop.Insert("YX_OrderForm", "YX_ProID,YX_ReUserID,YX_UserID,YX_SumPrice,YX_SumCount,YX_OrderDis", $"{camera},{buyer},{seller},199,2,0");
        // A bid of 120 above the start of 100 becomes the auction price shown on the page and is
        // marked as leading.
        shop.Insert("YX_PaiPai", "YX_ProID,YX_ReUserID,YX_ReUserCj", $"{vase},{buyer},120");
        return new Ids(seller, buyer, shopId, camera, vase);
    });

    /// <summary>
    /// Markup used as a member name. Pages pass only if they never print it raw and do show the
    /// encoded `&amp;lt;b&amp;gt;` form.
    /// </summary>
    const string Marked = "<b>标记</b>";
    sealed record MarkedIds(int Member, int Product);

    /// <summary>A member named in markup, without QQ, selling a product with warranty but no invoice that it bought itself
    /// (contact shown) and asked about (answered); its shop holds six plain messages and then one in markup.</summary>
    Task<MarkedIds> SeedMarked() => shop.Once("ShopPagesMarked", () =>
    {
        // The password 'x' is not an MD5 of "pw", so this member is never logged in. With no QQ
        // set, the sale row shows only the name.
        int m = shop.Insert("YX_UserInfo", "YX_User,YX_UserPassWd,YX_Area,YX_UserTname", $"N'{Marked}','x','1,4',N'<i>标名</i>'", "YX_UserID");
        int shopId = shop.Insert("YX_Shop", "YX_ShopUserID,YX_ShopName", $"{m},N'标记小店'", "YX_ShopID");
        // YX_Probx 1 and YX_Prohp 0 make the page print the warranty line but the no-invoice line.
        int p = shop.Insert("YX_Product", "YX_ProductName,YX_UserId,YX_ProPrice,YX_KcNum,YX_Proyxq,YX_Probx,YX_Prohp", $"N'标记商品',{m},10,5,30,1,0");
        shop.Insert("YX_OrderForm", "YX_ProID,YX_ReUserID,YX_UserID,YX_SumPrice,YX_SumCount,YX_OrderDis", $"{p},{m},{m},10,1,1");
        // YX_voidType 1 marks a question about a product. The later rows leave it unset and put
        // the shop's id in YX_ProID, which is how shop messages are stored.
        shop.Insert("YX_Vote", "YX_voidType,YX_SellUser,YX_maiuser,YX_ProID,YX_VoteContent,YX_hfContent", $"1,{m},{m},{p},N'有货吗',N'有'");
        // These are seven shop messages, newest last. The shop page shows six at a time, newest
        // first: the markup message, then messages 6 down to 2, with message 1 only at startnum=6.
        for (int i = 1; i <= 6; i++)
            shop.Insert("YX_Vote", "YX_SellUser,YX_maiuser,YX_ProID,YX_VoteContent", $"{m},{m},{shopId},N'旧言{i}'");
        shop.Insert("YX_Vote", "YX_SellUser,YX_maiuser,YX_ProID,YX_VoteContent,YX_hfContent", $"{m},{m},{shopId},N'<b>店言</b>',N'<i>店复</i>'");
        // The seeding is synchronous, so the result is wrapped for Once, which expects a Task.
        return Task.FromResult(new MarkedIds(m, p));
    });

    /// <summary>
    /// An unreplaced tag or any exception text in the page fails the test.
    /// </summary>
    static void Shown(string html)
    {
        Assert.DoesNotContain("{$", html);
        Assert.DoesNotContain("Exception", html);
    }

    /// <summary>
    /// The name is percent-encoded because member names here are not ASCII and may contain markup.
    /// </summary>
    static string ShopOf(string name) => "showShop.aspx?uin=" + Uri.EscapeDataString(name);

    /// <summary>
    /// This fills the product page's message form: action "ly", the text, and the seller's id as
    /// yx_user, the same value the page renders as a hidden field.
    /// </summary>
    Task<string> Message(Browser b, int product, int seller, string text) => b.Post("ShowProduct.aspx",
        new Dictionary<string, string> { ["YX_MID"] = product.ToString(), ["yx_user"] = seller.ToString(), ["action"] = "ly", ["leavemsgarea"] = text });

    /// <summary>
    /// Both reply pages take this same form: the product or shop id, the message id and the reply
    /// text.
    /// </summary>
    static Dictionary<string, string> Reply(int proid, int vote, string text) =>
        new() { ["proid"] = proid.ToString(), ["voteid"] = vote.ToString(), ["replycontent"] = text };

    /// <summary>
    /// Counts messages by their text. Refused posts are checked by expecting zero rows.
    /// </summary>
    int Votes(string text) => Convert.ToInt32(shop.Scalar($"select count(*) from YX_Vote where YX_VoteContent=N'{text}'"));

    [Fact]
    public async Task VisitorSeesTheProductWithBrandAttributeSkinSaleAndSeller()
    {
        var s = await Seed();
        var b = shop.NewBrowser();
        var html = await b.Get($"ShowProduct.aspx?YX_MID={s.Camera}");
        Shown(html);
        Assert.Contains("<h2>铺中相机</h2>", html);
        Assert.Contains("一口价：99.5 元 库存：8", html);
        Assert.Contains("品　　牌：</SPAN> 留言牌", html);
        Assert.Contains("<B>机身颜色：</B>磨砂黑", html);
        Assert.Contains("procss/skinblue.css", html);
        Assert.Contains($">{Buyer}</td><td align=left class=price_list_main style=color:#808080>(已隐藏)</td>", html);   // the buyer hid the sale's contact
        Assert.Contains("<td class=price_list_main>2件 </td>", html);
        // The page writes the escaped seller name in lower case, so the expected link lower-cases
        // it too.
        Assert.Contains($"href=infouser.aspx?uin={Uri.EscapeDataString(Seller).ToLower()} target=_blank>王掌柜 </A>", html);
        Assert.Contains("showshop.aspx?uin=" + Uri.EscapeDataString(Seller).ToLower(), html);
        Assert.Contains("您要先<a href=yx_viplogin.aspx>登录</a>才能给店主留言", html);
        // Every GET of the product page adds one to YX_ViewNum, so one more visit must raise it by
        // exactly one.
        int views = Convert.ToInt32(shop.Scalar($"select YX_ViewNum from YX_Product where YX_ID={s.Camera}"));
        await b.Get($"ShowProduct.aspx?YX_MID={s.Camera}");
        Assert.Equal(views + 1, Convert.ToInt32(shop.Scalar($"select YX_ViewNum from YX_Product where YX_ID={s.Camera}")));
    }

    [Fact]
    public async Task ProductPageShowsNamesAsTextAndTheInvoiceLineReadsTheInvoiceFlag()
    {
        var m = await SeedMarked();
        var html = await shop.NewBrowser().Get($"ShowProduct.aspx?YX_MID={m.Product}");
        Shown(html);
        Assert.DoesNotContain(Marked, html);
        Assert.DoesNotContain("<i>标名", html);
        Assert.Contains("width='20%'>&lt;b&gt;标记&lt;/b&gt;</td>", html);   // the sale, by a buyer without QQ
        Assert.Contains("title=\"&lt;i&gt;标名&lt;/i&gt;\" href=infouser.aspx?uin=%3cb%3e", html);
        Assert.Contains(">&lt;b&gt;标记&lt;/b&gt;</a></td><td width=130>", html);   // the question's asker
        Assert.Contains("有保修", html);
        Assert.Contains("无发票", html);
    }

    [Fact]
    public async Task ProductAboveId32767IsShownCountedAndCollected()
    {
        await Seed();
        // The explicit id 40000 is above the Int16 maximum of 32767. The product page must still
        // read, count and collect it.
        shop.Exec($"insert into YX_Product (YX_ID,YX_ProductName,YX_ProPrice,YX_Proyxq) values (40000,N'大号商品',5,30)");
        try
        {
            var buyer = await shop.LogIn(Buyer);
            Assert.Contains("<h2>大号商品</h2>", await buyer.Get("ShowProduct.aspx?YX_MID=40000"));
            Assert.Equal(1, Convert.ToInt32(shop.Scalar("select YX_ViewNum from YX_Product where YX_ID=40000")));
            // Flag=1 together with Proname asks the page to add the product to the logged-in
            // member's favourites.
            Assert.Contains("alert('成功收藏！')", await buyer.Get("ShowProduct.aspx?YX_MID=40000&Flag=1&Proname=" + Uri.EscapeDataString("大号商品")));
            Assert.Equal(1, Convert.ToInt32(shop.Scalar("select count(*) from YX_Collection where YX_CollID=40000")));
        }
        finally
        {
            // The cleanup sits in finally because the database is shared for the whole run, so row
            // 40000 must not outlive this test even when an assert fails.
            shop.Exec("delete from YX_Collection where YX_CollID=40000");
            shop.Exec("delete from YX_Product where YX_ID=40000");
            shop.Exec("update sqlite_sequence set seq=(select max(YX_ID) from YX_Product) where name='YX_Product'");   // other pages take ids as Int16
        }
    }

    [Fact]
    public async Task AuctionShowsItsBidsAndTheTopBidAsPrice()
    {
        var s = await Seed();
        var html = await shop.NewBrowser().Get($"ShowProduct.aspx?YX_MID={s.Vase}");
        Shown(html);
        Assert.Contains("拍卖价：120 元", html);
        Assert.Contains("初始价格：</SPAN><SPAN class='number b fontOrange'> 100</SPAN>&nbsp;元；加价幅度", html);
        Assert.Contains("<td class=price_list_main>120 </td>", html);
        Assert.Contains("领先", html);
        Assert.Matches("procss/skin\\w+\\.css", html);   // no skin of its own: the default skin
    }

    [Fact]
    public async Task VisitorSeesTheShopWithClassesLinksRecommendedProductsAndMessages()
    {
        var s = await Seed();
        // This message and its reply are inserted inside the test. Shop messages keep the shop id
        // in YX_ProID.
        shop.Exec($"insert into YX_Vote (YX_SellUser,YX_maiuser,YX_ProID,YX_VoteContent,YX_hfContent) values ({s.SellerId},{s.BuyerId},{s.ShopId},N'店铺旧留言',N'店铺旧回复')");
        var html = await shop.NewBrowser().Get(ShopOf(Seller));
        Shown(html);
        Assert.Contains("<DIV id=showHeadNote1>老王数码店</DIV>", html);
        Assert.Contains("新店开张八折", html);
        Assert.Contains("掌柜：王掌柜", html);
        Assert.Contains("所在地：北京--东城区", html);
        // The count 2 is the seller's two products, the camera and the vase.
        Assert.Contains("宝贝数：2", html);
        Assert.Contains("店内相机(1)</a>", html);
        // The linked shop's URL carries the buyer's name unescaped. This is the link inserted into
        // YX_ShopLink by Seed.
        Assert.Contains($"<a href=showshop.aspx?uin={Buyer}>&nbsp;小李杂货铺</a>", html);
        Assert.Contains($"ShowProduct.aspx?YX_MID={s.Camera}\">铺中相机</a>", html);
        Assert.DoesNotContain($"ShowProduct.aspx?YX_MID={s.Vase}\"", html);   // not recommended
        Assert.Contains($"<td width='15%' align=center>{Buyer}", html);
        Assert.Contains("<td>店铺旧留言</td>", html);
        Assert.Contains("<td>店铺旧回复</td>", html);
        Assert.Contains("---你还没有登录,留言请登陆!---", html);
        // A name with no member gives the error text instead of a shop.
        Assert.Contains("操作错误", await shop.NewBrowser().Get(ShopOf("没有这个人")));
    }

    [Fact]
    public async Task ShopPageShowsSixMessagesAPageWithTheirTextAsText()
    {
        await SeedMarked();
        var html = await shop.NewBrowser().Get(ShopOf(Marked));
        Shown(html);
        Assert.DoesNotContain(Marked, html);
        Assert.Contains("掌柜：&lt;i&gt;标名&lt;/i&gt;", html);
        Assert.Contains("<td width='15%' align=center>&lt;b&gt;标记&lt;/b&gt;</td><td>&lt;b&gt;店言&lt;/b&gt;</td>", html);
        Assert.Contains("<td>&lt;i&gt;店复&lt;/i&gt;</td>", html);
        Assert.Contains("<td>旧言2</td>", html);
        Assert.DoesNotContain("<td>旧言1</td>", html);
        // Worked from SeedMarked: with seven messages, startnum=6 skips the newest six. Only
        // message 1 is left on this page.
        html = await shop.NewBrowser().Get(ShopOf(Marked) + "&startnum=6");
        Assert.Contains("<td>旧言1</td>", html);
        Assert.DoesNotContain("旧言2", html);
        Assert.DoesNotContain("店言", html);
    }

    [Fact]
    public async Task MemberInfoPageShowsTheSellersPublicInfo()
    {
        await Seed();
        var html = await shop.NewBrowser().Get("infouser.aspx?uin=" + Uri.EscapeDataString(Seller));
        Shown(html);
        Assert.Contains("<td>姓名：</td><td>王掌柜</td>", html);
        Assert.Contains("<td>所在地：</td><td>北京--东城区</td>", html);
        Assert.Contains("<td>登录次数：</td><td>", html);
        // The seller has no picture set, so the page falls back to the placeholder image.
        Assert.Contains("<img src=\"images/nopic.gif\">", html);
        Assert.Contains("专营相机", html);
    }

    [Fact]
    public async Task MemberInfoPageShowsTheNameAsText()
    {
        await SeedMarked();
        var html = await shop.NewBrowser().Get("infouser.aspx?uin=" + Uri.EscapeDataString(Marked));
        Shown(html);
        Assert.DoesNotContain(Marked, html);
        Assert.Contains("<td>&lt;b&gt;标记&lt;/b&gt;</td>", html);
        Assert.Contains("<td>&lt;i&gt;标名&lt;/i&gt;</td>", html);
    }

    [Fact]
    public async Task MemberAsksAboutAProductAndTheSellerRepliesFromTheProductPage()
    {
        var s = await Seed();
        var buyer = await shop.LogIn(Buyer);
        // The product page renders the seller's id as the hidden yx_user field, which Message
        // sends back.
        var page = await buyer.Get($"ShowProduct.aspx?YX_MID={s.Camera}");
        Assert.Contains($"<input type=hidden name=yx_user value={s.SellerId}>", page);
        Assert.Contains("alert('留言评论成功！')", await Message(buyer, s.Camera, s.SellerId, "相机有现货吗"));
        // A question stays off the public product page until the seller has answered it.
        Assert.DoesNotContain("相机有现货吗", await shop.NewBrowser().Get($"ShowProduct.aspx?YX_MID={s.Camera}"));   // not answered yet

        var seller = await shop.LogIn(Seller);
        // Message returns only the page, so the new message's id is read back by its text.
        int vote = Convert.ToInt32(shop.Scalar("select YX_ID from YX_Vote where YX_VoteContent=N'相机有现货吗'"));
        var reply = $"yx_provotere.aspx?proid={s.Camera}&voteid={vote}";
        // Only the logged-in seller gets the reply link, which points at the product reply page
        // with both ids.
        Assert.Contains($"<a href={reply} ><img border=0 src=images/comm_btn_reply.gif>", await seller.Get($"ShowProduct.aspx?YX_MID={s.Camera}"));
        Assert.Contains("<TD class=line_dashed2>相机有现货吗</TD>", await seller.Get(reply));
        var done = await seller.Post("yx_provotere.aspx?Action=OK", Reply(s.Camera, vote, "现货充足"));
        Assert.Contains("alert('回复成功')", done);
        Assert.DoesNotContain("参数错误", done);   // the stop of Show_Msg is no error
        var html = await shop.NewBrowser().Get($"ShowProduct.aspx?YX_MID={s.Camera}");
        Assert.Contains("相机有现货吗", html);
        // Once answered, both the question and the reply appear on the public page.
        Assert.Contains("&nbsp;&nbsp;现货充足</td>", html);
    }

    [Fact]
    public async Task ProductMessageNeedsTextAnotherMemberAndALogIn()
    {
        var s = await Seed();
        // The page refuses three things in turn: empty text, a message to oneself, and a visitor
        // who is not logged in.
        Assert.Contains("alert('请填写留言评论内容！')", await Message(await shop.LogIn(Buyer), s.Camera, s.SellerId, ""));
        Assert.Contains("alert('你不能给自已留言！')", await Message(await shop.LogIn(Seller), s.Camera, s.SellerId, "自己问自己"));
        var html = await Message(shop.NewBrowser(), s.Camera, s.SellerId, "游客提问");
        Assert.Contains("alert('你还没有登陆，请登陆！');location.href='yx_viplogin.aspx'", html);
        // Neither refused message with text was saved. The empty one cannot be counted by its
        // text.
        Assert.Equal(0, Votes("自己问自己") + Votes("游客提问"));
    }

    [Fact]
    public async Task SellerRepliesToAShopMessageAndTheShopShowsIt()
    {
        var s = await Seed();
        // This message is inserted directly, with the shop id in YX_ProID, so the reply can be
        // tested without the check code that the shop's form needs.
        int vote = shop.Insert("YX_Vote", "YX_SellUser,YX_maiuser,YX_ProID,YX_VoteContent", $"{s.SellerId},{s.BuyerId},{s.ShopId},N'店里还进货吗'");
        var seller = await shop.LogIn(Seller);
        var reply = $"YX_ShopVotere.aspx?proid={s.ShopId}&voteid={vote}";
        Assert.Contains($"<a href={reply}>回复</a>", await seller.Get(ShopOf(Seller)));
        Assert.DoesNotContain(reply, await shop.NewBrowser().Get(ShopOf(Seller)));   // only the shop's owner
        Assert.Contains("<TD class=line_dashed2>店里还进货吗</TD>", await seller.Get(reply));
        var done = await seller.Post("YX_ShopVotere.aspx?Action=OK", Reply(s.ShopId, vote, "下月进货"));
        Assert.Contains("alert('回复成功')", done);
        Assert.DoesNotContain("参数错误", done);   // the stop of Show_Msg is no error
        Assert.Contains("<td>下月进货</td>", await shop.NewBrowser().Get(ShopOf(Seller)));
    }

    [Fact]
    public async Task ReplyPagesShowTheQuestionTheReplyAndTheNamesAsText()
    {
        var s = await Seed();
        var m = await SeedMarked();
        // This question comes from the marked member to the seller, about the seller's vase, with
        // markup in both the question and the answer.
        int vote = shop.Insert("YX_Vote", "YX_voidType,YX_SellUser,YX_maiuser,YX_ProID,YX_VoteContent,YX_hfContent", $"1,{s.SellerId},{m.Member},{s.Vase},N'<b>问</b>',N'<b>答</b>'");
        var seller = await shop.LogIn(Seller);
        foreach (var page in new[] { "YX_ProVotere", "YX_ShopVotere" })
        {
            // vipstr is echoed in the page heading. Markup passed through it must come out encoded
            // on both reply pages.
            var html = await seller.Get($"{page}.aspx?proid={s.Vase}&voteid={vote}&vipstr=" + Uri.EscapeDataString("<b>店主</b>"));
            Assert.Contains("<h3>&lt;b&gt;店主&lt;/b&gt; 的", html);
            Assert.Contains("<TD class=line_dashed2>&lt;b&gt;标记&lt;/b&gt;</TD>", html);
            Assert.Contains("<TD class=line_dashed2>&lt;b&gt;问&lt;/b&gt;</TD>", html);
            Assert.Contains(">&lt;b&gt;答&lt;/b&gt;</TEXTAREA>", html);
        }
    }

    [Fact]
    public async Task ReplyPagesSendAVisitorToLogInAndLeaveOtherSellersMessagesAlone()
    {
        var s = await Seed();
        int vote = shop.Insert("YX_Vote", "YX_voidType,YX_SellUser,YX_maiuser,YX_ProID,YX_VoteContent", $"1,{s.SellerId},{s.BuyerId},{s.Camera},N'别人的留言'");
        foreach (var page in new[] { "YX_ProVotere", "YX_ShopVotere" })
            Assert.Contains("alert('请先登录');location.href='yx_viplogin.aspx'", await shop.NewBrowser().Get($"{page}.aspx?proid={s.Camera}&voteid={vote}"));
        var buyer = await shop.LogIn(Buyer);
        // The buyer is not the seller of this message, so the page shows an error instead of the
        // message.
        Assert.Contains("alert('参数错误3')", await buyer.Get($"yx_provotere.aspx?proid={s.Camera}&voteid={vote}"));
        // The buyer's attempts to reply and to delete run without their results being checked. The
        // query that follows proves the reply is still null.
        await buyer.Post("yx_provotere.aspx?Action=OK", Reply(s.Camera, vote, "冒充回复"));
        await buyer.Get($"yx_provotere.aspx?Action=del&proid={s.Camera}&voteid={vote}");
        Assert.Equal(DBNull.Value, shop.Scalar($"select YX_hfContent from YX_Vote where YX_ID={vote}"));
        // The same delete request succeeds for the seller, who owns the message, and removes the
        // row.
        await (await shop.LogIn(Seller)).Get($"yx_provotere.aspx?Action=del&proid={s.Camera}&voteid={vote}");
        Assert.Equal(0, Votes("别人的留言"));
    }

    [Fact]
    public async Task ShopMessageFormNeedsALogInTheCheckCodeAndAnotherMember()
    {
        var s = await Seed();
        var buyer = await shop.LogIn(Buyer);
        var html = await buyer.Get(ShopOf(Seller));
        // The form carries the seller, shop and sender ids as hidden fields, and the test posts
        // them back as the page renders them.
        Assert.Contains($"<input name='sellid' type='hidden' value='{s.SellerId}' />", html);
        Assert.Contains($"<input name='shopid' type='hidden' value='{s.ShopId}' />", html);
        Assert.Contains($"<input name='maiid' type='hidden' value='{s.BuyerId}' />", html);
        Assert.Contains("src='include/Image.aspx'", html);
        // Builds the shop message form. The from argument fills maiid, so the same form serves
        // posts from the buyer and from the seller.
        Dictionary<string, string> Form(int from, string code) => new()
            { ["sellid"] = s.SellerId.ToString(), ["shopid"] = s.ShopId.ToString(), ["maiid"] = from.ToString(), ["verifycode"] = code, ["leavemsgarea"] = "店铺新留言" };
        var save = ShopOf(Seller) + "&Action=Save";
        await buyer.Post(save, Form(s.BuyerId, ""));                 // no check code shown yet: nothing is saved
        // Fetching the check-code image comes before the wrong-code post. After that fetch, a
        // wrong code gets the check-code alert.
        var png = await buyer.GetBytes("include/Image.aspx");
        // A PNG file starts with byte 0x89 followed by "PNG", so byte 1 is 'P'.
        Assert.Equal((byte)'P', png[1]);
        Assert.Contains("alert('验证码不正确！')", await buyer.Post(save, Form(s.BuyerId, "0000")));   // codes start at 1000
        // The seller posting to their own shop is refused with the self-message alert, even with a
        // code that can never match.
        Assert.Contains("alert('自己不能给自己留言')", await (await shop.LogIn(Seller)).Post(save, Form(s.SellerId, "0000")));
        Assert.Equal(0, Votes("店铺新留言"));
    }

    [Fact]
    public async Task ProductAndShopGoIntoFavouritesAndAVisitorMustLogInFirst()
    {
        var s = await Seed();
        // Takes the product favourite link from b.Html, keeping only the part from
        // ShowProduct.aspx on, so it can be requested against the base URL.
        string Fav(Browser b) => Regex.Match(b.Html, "href=\"[^\"]*/(ShowProduct\\.aspx\\?YX_MID=\\d+&Flag=1&Proname=[^\"]*)\"").Groups[1].Value;
        var visitor = shop.NewBrowser();
        await visitor.Get($"ShowProduct.aspx?YX_MID={s.Camera}");
        // A visitor following the link gets the log-in alert, and no favourite row is saved.
        Assert.Contains("alert('你还没有登陆，请登陆！');location.href='Default.aspx'", await visitor.Get(Fav(visitor)));
        // YX_TypeClass 0 marks a product favourite. The shop favourite checked later uses 1.
        Assert.Equal(0, Convert.ToInt32(shop.Scalar($"select count(*) from YX_Collection where YX_CollID={s.Camera} and YX_TypeClass=0")));

        var buyer = await shop.LogIn(Buyer);
        await buyer.Get($"ShowProduct.aspx?YX_MID={s.Camera}");
        Assert.Contains("alert('成功收藏！')", await buyer.Get(Fav(buyer)));
        // A favourite row keeps the member's name and the product's name. Here they are checked
        // together as one string joined by '|'.
        Assert.Equal(Buyer + "|铺中相机", shop.Scalar($"select YX_CollUser+'|'+YX_CollName from YX_Collection where YX_CollID={s.Camera} and YX_TypeClass=0"));

        // The shop favourite link on the seller's shop page carries Action=CollOk. It is taken
        // from the page as the buyer sees it.
        var shopFav = Regex.Match(await buyer.Get(ShopOf(Seller)), "href=\"[^\"]*/(showShop\\.aspx\\?[^\"]*Action=CollOk[^\"]*)\"").Groups[1].Value;
        Assert.Contains("alert('你还没有登陆，请登陆！')", await visitor.Get(shopFav));
        Assert.Contains("alert('恭喜收藏成功')", await buyer.Get(shopFav));
        Assert.Equal(Buyer + "|老王数码店", shop.Scalar($"select YX_CollUser+'|'+YX_CollName from YX_Collection where YX_CollID={s.ShopId} and YX_TypeClass=1"));
    }

    [Fact]
    public async Task TheImagesStylesheetsAndCountdownScriptThatThePagesNameAreServed()
    {
        var b = shop.NewBrowser();
        // These are images, stylesheets and a script named by the pages. Each one must be served
        // with a non-empty body.
        var files = "nopic comm_btn_reply comm_btn_delete comm_btn_question comm_btn_answer idcard info_btn_shop_big logo_question zfb nozfb okhank pay_btn_show upload_btn_drift upload_btn_fixup"
            .Split(' ').Select(f => $"images/{f}.gif").Concat(["images/warning_mini.jpg", "userface/1.gif", "Skin/Default/images/shop_class.gif",
                "Skin/Default/images/logo_question.gif", "procss/skin1.css", "procss/skin2.css", "Include/showtime.js"]);
        foreach (var f in files)
            Assert.NotEmpty(await b.GetBytes(f));
    }
}
