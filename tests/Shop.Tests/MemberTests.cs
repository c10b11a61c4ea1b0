/*
 * Exercises member registration, log-in, profile and order pages through browsers from the shared
 * fixture, checking the rendered HTML and the database. Register, Login and Member chain into a
 * logged-in browser plus the member's id. Col reads one YX_UserInfo column by user name, and Order
 * inserts an order with one product line straight into the database. Names come from Unique so
 * runs do not collide. Settings switched for a test (registration, mail, forum) are switched back
 * in finally blocks before the later asserts.
 */
using System.Net;
using Xunit;

namespace Shop.Tests;

/// <summary>Members: registration with its checks, welcome mail and forum account, log-in, own info and details, own orders.</summary>
[Collection("shop")]
public class MemberTests(ShopFixture shop)
{
    /// <summary>
    /// Shared counter for Unique; Interlocked keeps the values distinct even if tests run on
    /// several threads.
    /// </summary>
    static int seq;
    /// <summary>
    /// Prefix, then the current minute and second, then the counter: 甲 at minute 34, second 05 with
    /// the counter reaching 3 gives 甲34053.
    /// </summary>
    static string Unique(string prefix) => prefix + DateTime.Now.ToString("mmss") + Interlocked.Increment(ref seq);
    static string Md5(string s) => ShopFixture.Md5(s);

    async Task<Browser> Register(string name, string email, string password = "pw123")
    {
        var browser = shop.NewBrowser();
        // Checks that the page offers the form posting to VipReg.aspx?Action=Add, then posts the
        // fields to that URL directly.
        Assert.Contains("<form method=\"post\" action=\"VipReg.aspx?Action=Add\">", await browser.Get("VipUser/VipReg.aspx"));
        await browser.Post("VipUser/VipReg.aspx?Action=Add", RegFields(name, email, password));
        return browser;
    }

    /// <summary>
    /// prov 1 and city 4 are what the tests later find stored in YX_Area as 1,4.
    /// </summary>
    static Dictionary<string, string> RegFields(string name, string email, string password = "pw123") => new()
        { ["vipname"] = name, ["vippassword"] = password, ["vipemail"] = email, ["vipqq"] = "12345", ["vipsex"] = "1", ["prov"] = "1", ["city"] = "4" };

    async Task<Browser> Login(string name, string password = "pw123")
    {
        var browser = shop.NewBrowser();
        await browser.Get("yx_viplogin.aspx");
        // The log-in page is loaded first so Submit can post its form with the name and password.
        await browser.Submit(new Dictionary<string, string> { ["Yx_vipName"] = name, ["Yx_vipPwd"] = password });
        return browser;
    }

    /// <summary>A registered and logged-in member: its browser and id.</summary>
    async Task<(Browser, int)> Member(string name)
    {
        // The e-mail is built from the name, so each member's address is unique too.
        await Register(name, name + "@shop.localhost");
        return (await Login(name), Convert.ToInt32(Col("YX_UserID", name)));
    }

    /// <summary>
    /// Interpolates the name into the SQL; the tests treat a null result as no such member.
    /// </summary>
    object Col(string col, string name) => shop.Scalar($"select {col} from YX_UserInfo where YX_User=N'{name}'");

    /// <summary>A QQ number that one member holds and the database refuses to store again (a filtered unique index): saving it fails.</summary>
    string TakenQQ()
    {
        // The unique index is filtered to this one value, so it leaves other rows alone, and its
        // name is built from the value so it does not clash; the placeholder member then holds the
        // value, so any later insert or update storing it fails.
        var qq = Unique("q");
        shop.Exec($"create unique index ux_{qq} on YX_UserInfo (YX_UserQQ) where YX_UserQQ='{qq}'");
        shop.Exec($"insert into YX_UserInfo (YX_User, YX_UserQQ) values (N'{Unique("占")}', '{qq}')");
        return qq;
    }

    [Fact]
    public async Task VisitorRegistersTwoMembersAfterWhichTheFormShowsTheMemberLimit()
    {
        foreach (var name in new[] { Unique("甲"), Unique("乙") })
        {
            var browser = await Register(name, name + "@shop.localhost");
            // Each registration must end on the success page, with the password stored as the MD5
            // of pw123 and prov and city joined as 1,4.
            Assert.Equal("/success.aspx", browser.Current.AbsolutePath);
            Assert.Contains("注册成功", browser.Html);
            Assert.Equal(Md5("pw123"), Col("YX_UserPassWd", name));
            Assert.Equal("1,4", Col("YX_Area", name));
            Assert.Equal(0, Convert.ToInt32(shop.Scalar($"select count(*) from dnt_users where username=N'{name}'")));   // forum closed
        }
        // After these registrations, a fresh visit to the form must show the member-limit alert.
        Assert.Contains("alert('你使用的是下载版，限制会员为500个", await shop.NewBrowser().Get("VipUser/VipReg.aspx"));
    }

    [Fact]
    public async Task AFailedInsertShowsTheErrorAndNotTheSuccessPage()
    {
        string name = Unique("午");
        var fields = RegFields(name, name + "@shop.localhost");
        // A taken QQ makes the insert fail in the database.
        fields["vipqq"] = TakenQQ();
        var browser = shop.NewBrowser();
        // The response must start with the error text and stay on the form URL instead of going to
        // success.aspx, and no member row may be written.
        Assert.StartsWith("用户注册时出错！", await browser.Post("VipUser/VipReg.aspx?Action=Add", fields));
        Assert.Equal("/VipUser/VipReg.aspx", browser.Current.AbsolutePath);
        Assert.Null(Col("YX_UserID", name));
    }

    [Fact]
    public async Task RegisteredMemberHasAShopAndAnInfoPage()
    {
        string name = Unique("店");
        await Register(name, name + "@shop.localhost");
        // Registration also creates a shop row named after the member, and the public shop page
        // must show its opening-time label.
        Assert.Equal(name, shop.Scalar($"select YX_ShopName from YX_Shop where YX_ShopUserID={Col("YX_UserID", name)}"));
        Assert.Contains("开店时间：", await shop.NewBrowser().Get("showShop.aspx?uin=" + Uri.EscapeDataString(name)));
        var info = shop.NewBrowser();
        await info.Get("infouser.aspx?uin=" + Uri.EscapeDataString(name));
        Assert.Equal(HttpStatusCode.OK, info.Status);
    }

    [Fact]
    public async Task TakenNameOrEmailIsRefusedWithTheCodesMessage()
    {
        string name = Unique("丙"), email = name + "@shop.localhost";
        await Register(name, email);
        // Same name with another e-mail must be refused with the name message; then a new name
        // with the first e-mail must be refused with the e-mail message.
        var html = (await Register(name, "other" + email)).Html;
        Assert.Contains("alert('提示：对不起！你所注册用户名已经被使用，请你换一个用户名!')", html);
        html = (await Register(Unique("丁"), email)).Html;
        Assert.Contains("alert('提示：对不起！你所注册邮箱已经被使用，请你换一个邮箱!')", html);
        // Only the first registration may leave a row.
        Assert.Equal(1, Convert.ToInt32(shop.Scalar($"select count(*) from YX_UserInfo where YX_User=N'{name}' or YX_UserEmail='{email}'")));
    }

    [Fact]
    public async Task RegistrationIsRefusedWhenClosedAndToALoggedInMember()
    {
        string name = Unique("戊");
        // Closes registration; the finally block reopens it before the asserts so other tests can
        // still register.
        shop.Exec("update YX_UserParameter set YX_UserReg=0");
        try
        {
            var browser = shop.NewBrowser();
            Assert.DoesNotContain("会员注册", await browser.Get("VipUser/VipReg.aspx"));   // the home page instead
            // A direct post while registration is closed must not create the member.
            await browser.Post("VipUser/VipReg.aspx?Action=Add", RegFields(name, name + "@shop.localhost"));
        }
        finally { shop.Exec("update YX_UserParameter set YX_UserReg=1"); }
        Assert.Null(Col("YX_UserID", name));
        var (member, _) = await Member(Unique("己"));
        // A member who is already logged in is told so instead of getting the form.
        Assert.Contains("alert('你已经登录了')", await member.Get("VipUser/VipReg.aspx"));
    }

    [Fact]
    public async Task RegistrationSendsTheWelcomeMailWhenMailIsOn()
    {
        // The receiver must run before the site sends; Start does nothing if it is already
        // running.
        MailReceiver.Start();
        string name = Unique("庚"), email = Unique("welcome") + "@shop.localhost";
        // Both YX_WebInfo.YX_Send and YX_UserParameter.YX_SenderEmail are switched on, and both go
        // back to 0 in the finally block.
        shop.Exec("update YX_WebInfo set YX_Send=1");
        shop.Exec("update YX_UserParameter set YX_SenderEmail=1");
        try { Assert.Equal("/success.aspx", (await Register(name, email)).Current.AbsolutePath); }
        finally
        {
            shop.Exec("update YX_WebInfo set YX_Send=0");
            shop.Exec("update YX_UserParameter set YX_SenderEmail=0");
        }
        // Waits for a message that names the new address.
        Assert.True(MailReceiver.Got(email));
        Assert.True(MailReceiver.Got(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("欢迎注册成为本站会员！"))));   // the body in UTF-8
    }

    [Fact]
    public async Task WithTheForumOpenRegistrationWritesTheForumMember()
    {
        string name = Unique("辛");
        // Opens the forum so registration also writes dnt_users; the password bbs is then looked
        // up as lower-case MD5.
        shop.Exec("update YX_WebInfo set YX_BBSOpen=1");
        try { Assert.Equal("/success.aspx", (await Register(name, name + "@shop.localhost", "bbs")).Current.AbsolutePath); }
        finally { shop.Exec("update YX_WebInfo set YX_BBSOpen=0"); }
        var uid = Convert.ToInt32(shop.Scalar($"select uid from dnt_users where username=N'{name}' and password='{Md5("bbs").ToLower()}'"));
        // The new forum member must have one dnt_userfields row and be recorded as the last user
        // in dnt_statistics.
        Assert.Equal(1, Convert.ToInt32(shop.Scalar($"select count(*) from dnt_userfields where uid={uid}")));
        Assert.Equal(name, shop.Scalar($"select lastusername from dnt_statistics where lastuserid={uid}"));
    }

    [Fact]
    public async Task MemberLogsInWithTheMemberCookieAndLogsOut()
    {
        var name = Unique("壬");
        var (browser, id) = await Member(name);
        // Log-in must land on the member home and count one log-in.
        Assert.Equal("/VipUser/Managevip_index.aspx", browser.Current.AbsolutePath);
        Assert.Contains("会员中心", browser.Html);
        // The CH_User cookie carries the member id and the URL-encoded name; the name is compared
        // ignoring case because the hex digits of the encoding may differ in case.
        var cookie = browser.Cookies.GetCookies(new Uri(shop.BaseUrl))["CH_User"]!.Value;
        Assert.Contains($"CH_userid={id}", cookie);
        Assert.Contains("CH_username=" + System.Web.HttpUtility.UrlEncode(name), cookie, StringComparison.OrdinalIgnoreCase);
        Assert.Equal(1, Convert.ToInt32(Col("YX_LoginNum", name)));
        // The cookie is signed: the same cookie naming another member's id counts as no log-in.
        var forged = "CH_User=" + cookie.Replace($"CH_userid={id}", $"CH_userid={id + 1}");
        Assert.Contains("alert('请重新登陆！')", await shop.NewBrowser().Get("VipUser/Managevip_index.aspx", forged));
        // Logging out through Default.aspx?Flag=LoginOut must remove the cookie, after which the
        // member home asks for a new log-in.
        await browser.Get("Default.aspx?Flag=LoginOut");
        Assert.Null(browser.Cookies.GetCookies(new Uri(shop.BaseUrl))["CH_User"]);
        Assert.Contains("alert('请重新登陆！')", await browser.Get("VipUser/Managevip_index.aspx"));
    }

    [Fact]
    public async Task WrongPasswordIsRefused()
    {
        var name = Unique("癸");
        await Register(name, name + "@shop.localhost");
        // A wrong password must show the error alert and set no member cookie.
        var browser = await Login(name, "wrong");
        Assert.Contains("alert('用户名或密码错误！')", browser.Html);
        Assert.Null(browser.Cookies.GetCookies(new Uri(shop.BaseUrl))["CH_User"]);
    }

    [Fact]
    public async Task MemberEditsTheirInfo()
    {
        var name = Unique("子");
        var (browser, _) = await Member(name);
        // The info form must show the stored e-mail and post to Yx_VipInfo.aspx?Action=Update.
        Assert.Contains($"value=\"{name}@shop.localhost\"", await browser.Get("VipUser/Yx_VipInfo.aspx"));
        Assert.Contains("<form method=\"post\" action=\"Yx_VipInfo.aspx?Action=Update\">", browser.Html);
        var html = await browser.Post("VipUser/Yx_VipInfo.aspx?Action=Update", new Dictionary<string, string>
        {
            ["viprealname"] = "张小三", ["vipsex"] = "0", ["vipborn"] = "1990-01-02", ["vipemail"] = "new" + name + "@shop.localhost", ["viphome"] = "",
            ["vipqq"] = "888", ["vipmsn"] = "", ["dq"] = "010", ["viptel"] = "1234567", ["vipmobile"] = "", ["prov"] = "2", ["city"] = "5",
            ["vippost"] = "", ["vipquestion"] = "", ["vipanswer"] = "",
        });
        Assert.Contains("alert('操作成功')", html);
        // dq and viptel must be stored joined as 010-1234567, and prov and city as 2,5; reloading
        // must show dq again and set prov by script.
        Assert.Equal("张小三|0|010-1234567|2,5|888", string.Join("|", new[] { "YX_UserTname", "YX_UserSex", "YX_UserTel", "YX_Area", "YX_UserQQ" }.Select(c => Col(c, name))));
        html = await browser.Get("VipUser/Yx_VipInfo.aspx");
        Assert.Contains("name=\"dq\" size=\"5\" value=\"010\"", html);
        Assert.Contains("document.getElementById(\"prov\").value=\"2\"", html);
    }

    [Fact]
    public async Task AFailedSaveOfTheInfoShowsTheErrorAndNotSuccess()
    {
        var (browser, _) = await Member(Unique("未"));
        // Only some fields are sent, empty, while the taken QQ makes the update fail; the page
        // must start with the error text and show no success.
        var fields = new[] { "viprealname", "vipborn", "vipemail", "vipmsn", "vippost", "vipquestion" }.ToDictionary(f => f, f => "");
        fields["vipsex"] = "1";
        fields["vipqq"] = TakenQQ();
        var html = await browser.Post("VipUser/Yx_VipInfo.aspx?Action=Update", fields);
        Assert.StartsWith("修改用户信息时出错！", html);
        Assert.DoesNotContain("操作成功", html);
    }

    [Fact]
    public async Task MemberEditsDetailsAndPhotoAndChangesThePassword()
    {
        var name = Unique("丑");
        var (browser, _) = await Member(name);
        // userDetail.aspx must show the logged-in member's name.
        Assert.Contains($"<span id=\"Label1\">{name}</span>", await browser.Get("userDetail.aspx"));
        var fields = new Dictionary<string, string>
        {
            ["trueName"] = "王二", ["userAddr"] = "长安街1号", ["sex"] = "0", ["prov"] = "3", ["city"] = "6",
            ["modifyPassword"] = "newpw", ["AgainPassword"] = "other", ["buuton1"] = "保存",
        };
        // Mismatched passwords must be refused, leaving the stored hash as the MD5 of pw123.
        Assert.Contains("两次输入的密码不一样", await browser.Submit(fields));
        Assert.Equal(Md5("pw123"), Col("YX_UserPassWd", name));

        // The page is reloaded so the next submit posts from a fresh form.
        await browser.Get("userDetail.aspx");
        fields["AgainPassword"] = "newpw";
        // A small GIF, uploaded as the photo field.
        var gif = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7");
        Assert.Contains("alert('操作成功！')", await browser.SubmitFile(fields, "photo", "me.gif", gif));
        // The stored photo path is relative to the web folder; it must start with YX_UpFile/Small/
        // and the file must hold exactly the uploaded bytes. The file is deleted afterwards.
        var photo = Col("photo", name).ToString();
        var file = Path.Combine(shop.Root, "web", photo);
        try
        {
            Assert.StartsWith("YX_UpFile/Small/", photo);
            Assert.Equal(gif, File.ReadAllBytes(file));
        }
        finally { File.Delete(file); }
        // The detail fields must land in their columns, with prov and city in YX_sf and YX_cs, and
        // the new password must log in.
        Assert.Equal("王二|长安街1号|0|3|6", string.Join("|", new[] { "YX_UserTname", "YX_UserAddr", "YX_UserSex", "YX_sf", "YX_cs" }.Select(c => Col(c, name))));
        Assert.Equal("/VipUser/Managevip_index.aspx", (await Login(name, "newpw")).Current.AbsolutePath);
    }

    [Fact]
    public async Task DetailsKeepATwoPartFaxAndSaveALongFaxAndAddressWhole()
    {
        var name = Unique("传");
        var (browser, _) = await Member(name);
        // Given a two-part fax, saving the page unchanged must store it with an empty third part,
        // as 010-87654321-.
        shop.Exec($"update YX_UserInfo set YX_Fax='010-87654321' where YX_User=N'{name}'");
        await browser.Get("userDetail.aspx");
        Assert.Contains("alert('操作成功！')", await browser.Submit(new Dictionary<string, string> { ["buuton1"] = "保存" }));
        Assert.Equal("010-87654321-", Col("YX_Fax", name));
        // A 60-character address.
        string addr = string.Concat(Enumerable.Repeat("长安街", 20));
        await browser.Get("userDetail.aspx");
        // Only the first and third fax parts are sent and the middle part comes from the page, so
        // the fax must read 0755-87654321-12; the long address must be saved whole.
        await browser.Submit(new Dictionary<string, string> { ["sFaxNum1"] = "0755", ["sFaxNum3"] = "12", ["userAddr"] = addr, ["buuton1"] = "保存" });
        Assert.Equal("0755-87654321-12|" + addr, $"{Col("YX_Fax", name)}|{Col("YX_UserAddr", name)}");
    }

    int Order(string user, int buyer, int start, out string no)
    {
        // Inserts a product with YX_jyfs 4 and an order for it: 100 for two items, 10 in
        // YX_DGoodsPrice, and one YX_Shoping line with code B01. The buyer goes into both
        // YX_UserID and YX_ReUserID, and start is the order state. Returns the order row's YX_ID
        // and passes the order number back through no.
        no = Unique("M");
        shop.Exec("insert into YX_Product (YX_ProductName,YX_jyfs) values (N'茶杯',4)");
        // Takes the highest product id, which is the row just inserted.
        var pro = shop.Scalar("select max(YX_ID) from YX_Product");
        shop.Exec("insert into YX_OrderForm (YX_OrderFormID,YX_OrderUser,YX_SumPrice,YX_SumCount,YX_RGoodsUser,YX_RGoodsAddr,YX_RGoodsCode,YX_RGoodsFY,YX_DGoodsType," +
            $"YX_DGoodsPrice,YX_ProID,YX_ProName,YX_UserID,YX_ReUserID,YX_OrderStart) values ('{no}',N'{user}',100,2,N'李四',N'北京','100000',N'请周末送','2',10,{pro},N'茶杯',{buyer},{buyer},{start})");
        shop.Exec($"insert into YX_Shoping (YX_OrderID,YX_ProBianMa,YX_ProName,YX_OrderProNum,YX_Price,YX_ShopPrice) values ('{no}','B01',N'茶杯',2,60,50)");
        return Convert.ToInt32(shop.Scalar($"select YX_ID from YX_OrderForm where YX_OrderFormID='{no}'"));
    }

    [Fact]
    public async Task MemberSeesTheirOrderButNotAnothersMembers()
    {
        var name = Unique("寅");
        var (browser, id) = await Member(name);
        Order(name, id, 1, out var mine);
        // Same buyer ids but another YX_OrderUser name: the lookup by order number must refuse
        // this order.
        Order("someone", id, 1, out var other);
        var html = await browser.Get($"VipUser/Yx_OrderSearch.aspx?type=1&id={mine}");
        // The member's own order must show its number, total, item code and message.
        Assert.Contains($"<td>{mine}</td>", html);
        Assert.Contains("<td>100.00</td>", html);
        Assert.Contains(">B01</td>", html);
        Assert.Contains("<td>附言：</td><td>请周末送</td>", html);
        Assert.EndsWith("alert('无此订单号，可能以被删除');history.back();</script>", await browser.Get($"VipUser/Yx_OrderSearch.aspx?type=1&id={other}"));
    }

    [Fact]
    public async Task PaymentStatePageShowsTheOrderAndMovesItsState()
    {
        var name = Unique("卯");
        var (browser, id) = await Member(name);
        var order = Order(name, id, 0, out var no);
        int State() => Convert.ToInt32(shop.Scalar($"select YX_OrderStart from YX_OrderForm where YX_ID={order}"));
        // A visitor who is not logged in must be asked to log in, and the state must stay 0.
        Assert.Contains("alert('请先登录')", await shop.NewBrowser().Get($"VipUser/Pay_state_info.aspx?YX_ID={order}"));
        Assert.Equal(0, State());
        // The owner's view must show the order number, 110 to pay (the order's 100 plus the 10 in
        // YX_DGoodsPrice), the payment notice and link, and it must move the state from 0 to 1.
        var html = await browser.Get($"VipUser/Pay_state_info.aspx?YX_ID={order}");
        Assert.Contains(no, html);
        Assert.Contains("应付金额：</TD><TD class=tdhead>110", html);
        Assert.Contains("<div style='color:#ff6600;font-size:14px'>×等待买家付款", html);
        Assert.Contains("现在去支付", html);
        Assert.Equal(1, State());

        // In state 3 the page must offer state 4; posting it as the buyer (usertype 0) must save
        // 4, and action=close must then set 6.
        shop.Exec($"update YX_OrderForm set YX_OrderStart=3 where YX_ID={order}");
        Assert.Contains("<input type=checkbox name=start value=4>", await browser.Get($"VipUser/Pay_state_info.aspx?YX_ID={order}"));
        html = await browser.Post("VipUser/Pay_state_info.aspx", new Dictionary<string, string> { ["YX_ID"] = $"{order}", ["usertype"] = "0", ["action"] = "savestart", ["start"] = "4" });
        Assert.EndsWith("alert('修改成功');history.back();</script>", html);
        Assert.Equal(4, State());
        Assert.EndsWith("alert('修改成功');history.back();</script>", await browser.Get($"VipUser/Pay_state_info.aspx?YX_ID={order}&action=close"));
        Assert.Equal(6, State());
    }

    [Fact]
    public async Task PaymentStatePageShowsTheProductsTradeTypeAndTheBuyersAddressAsText()
    {
        var name = Unique("申");
        var (browser, id) = await Member(name);
        var order = Order(name, id, 1, out _);
        // A second product with YX_jyfs 2 replaces the order's product, and the receiver name is
        // given markup.
        var pro = shop.Insert("YX_Product", "YX_ProductName,YX_jyfs", "N'茶壶',2");
        shop.Exec($"update YX_OrderForm set YX_ProID={pro},YX_RGoodsUser='<b>x</b>' where YX_ID={order}");
        var html = await browser.Get($"VipUser/Pay_state_info.aspx?YX_ID={order}");
        // The markup must be shown escaped, and trade type 2 must show its name.
        Assert.Contains("</SPAN>&lt;b&gt;x&lt;/b&gt;&nbsp;&nbsp;北京", html);
        Assert.Contains("交易类型：</TD><TD class=tdhead>货到付款</TD>", html);
    }

    [Fact]
    public async Task OnlyTheOrdersSellerOrBuyerSeesOrChangesItsState()
    {
        var (_, buyerId) = await Member(Unique("巳"));
        var otherName = Unique("酉");
        var (other, otherId) = await Member(otherName);
        var order = Order("someone", buyerId, 0, out _);
        int State() => Convert.ToInt32(shop.Scalar($"select YX_OrderStart from YX_OrderForm where YX_ID={order}"));
        Dictionary<string, string> Save(string start) => new() { ["YX_ID"] = $"{order}", ["usertype"] = "1", ["action"] = "savestart", ["start"] = start };
        // The other member is neither buyer nor seller, so both viewing and saving must give the
        // parameter error, and the state must stay 0.
        Assert.EndsWith("alert('参数错误');history.back();</script>", await other.Get($"VipUser/Pay_state_info.aspx?YX_ID={order}"));
        Assert.EndsWith("alert('参数错误');history.back();</script>", await other.Post("VipUser/Pay_state_info.aspx", Save("5")));
        Assert.Equal(0, State());
        shop.Exec($"update YX_OrderForm set YX_UserID={otherId} where YX_ID={order}");   // the other member sells it
        // As seller (usertype 1), the other member can now move the state to 3.
        Assert.EndsWith("alert('修改成功');history.back();</script>", await other.Post("VipUser/Pay_state_info.aspx", Save("3")));
        Assert.Equal(3, State());
        // Buyer id 0, state 2, and the other member as the order user: the page must show that
        // member the seller information.
        var cart = Order(otherName, 0, 2, out _);   // a cart order is the ordering member's
        Assert.Contains("卖家信息：", await other.Get($"VipUser/Pay_state_info.aspx?YX_ID={cart}"));
    }

    [Fact]
    public async Task AnEmptyChangeByTheBuyerKeepsTheBuyersView()
    {
        var name = Unique("辰");
        var (browser, id) = await Member(name);
        var order = Order(name, id, 0, out _);
        // A save without any start value must still answer with the buyer's view: seller
        // information and no buyer information.
        var html = await browser.Post("VipUser/Pay_state_info.aspx", new Dictionary<string, string> { ["YX_ID"] = $"{order}", ["usertype"] = "0", ["action"] = "savestart" });
        Assert.Contains("卖家信息：", html);
        Assert.DoesNotContain("买家信息：", html);
    }
}
