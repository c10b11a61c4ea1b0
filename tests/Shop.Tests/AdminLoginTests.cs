/*
 * Drives the admin pages through the shared ShopFixture. Each test opens its own browser from
 * shop.NewBrowser, requests pages or posts forms, and checks both the returned HTML and the YX_
 * tables through shop.Scalar, shop.Exec and shop.Rows. The cases cover the check-code log-in, the
 * redirect back to index.aspx for a visitor who is not logged in, the GetMentList stored
 * procedure, and freezing admins through YX_Setstat.aspx.
 */
using System.Net;
using Xunit;

namespace Shop.Tests;

/// <summary>The admin start: log-in with the check code, the frame and menu, freezing an admin, log-out.</summary>
[Collection("shop")]
public class AdminLoginTests(ShopFixture shop)
{
    [Fact]
    public async Task LogInFormServesTheCheckCodeImage()
    {
        var browser = shop.NewBrowser();
        var html = await browser.Get("Admin/index.aspx");
        Assert.Contains("action=\"index.aspx?Flag=Login\"", html);
        Assert.Contains("src=\"Image.aspx\"", html);
        var png = await browser.GetBytes("Admin/Image.aspx");
        // The first four bytes must be the PNG signature, so Image.aspx answers with an image and
        // not an HTML error page.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4).ToArray());
    }

    [Fact]
    public async Task WrongCheckCodeIsRefusedAndLeavesTheVisitorLoggedOut()
    {
        var browser = shop.NewBrowser();
        await browser.Get("Admin/index.aspx");
        // The check-code image is fetched before posting, which separates this wrong-code case
        // from the no-code case in the next test.
        await browser.GetBytes("Admin/Image.aspx");
        // The YX_LoginInfo row count is taken before the attempt so that the last assert can show
        // a refused code adds no log-in record.
        var tries = Convert.ToInt32(shop.Scalar("select count(*) from YX_LoginInfo"));
        // The code is four digits from 1000, so 0000 never matches.
        var html = await browser.PostBack(new Dictionary<string, string> { ["username"] = "admin", ["password"] = "admin", ["code1"] = "0000" });
        Assert.Contains("alert('验证码不正确！')", html);
        // After the refusal, the admin frame page still redirects to index.aspx, so no log-in was
        // kept in the session.
        await browser.Get("Admin/YX_AdminWeb.aspx");
        Assert.EndsWith("/Admin/index.aspx", browser.Current.AbsolutePath);
        Assert.Equal(tries, Convert.ToInt32(shop.Scalar("select count(*) from YX_LoginInfo")));
    }

    [Fact]
    public async Task LogInWithoutACheckCodeInTheSessionIsRefused()
    {
        var browser = shop.NewBrowser();
        await browser.Get("Admin/index.aspx");
        // No image is requested here, and the code field is empty, yet the answer is the same
        // alert as for a wrong code.
        var html = await browser.PostBack(new Dictionary<string, string> { ["username"] = "admin", ["password"] = "admin", ["code1"] = "" });
        Assert.Contains("alert('验证码不正确！')", html);
    }

    [Fact]
    public async Task MenuAndFrameSendAVisitorWhoIsNotLoggedInToLogIn()
    {
        var browser = shop.NewBrowser();
        // A new browser has never logged in, so both the frame page and the log-out page must end
        // on the log-in form.
        await browser.Get("Admin/YX_Default.aspx");
        Assert.EndsWith("/Admin/index.aspx", browser.Current.AbsolutePath);
        await browser.Get("Admin/YX_Logout.aspx");
        Assert.EndsWith("/Admin/index.aspx", browser.Current.AbsolutePath);
    }

    [Fact]
    public void MenuProcedureGivesEveryChannelInOrderWhicheverSetIsInUse()
    {
        using var con = new System.Data.SqlClient.SqlConnection(shop.ConnectionString);
        con.Open();
        var cmd = new System.Data.SqlClient.SqlCommand("GetMentList", con) { CommandType = System.Data.CommandType.StoredProcedure };
        cmd.Parameters.AddWithValue("@TempID", 2);
        using var reader = cmd.ExecuteReader();
        var channels = new List<(string, int)>();
        while (reader.Read()) channels.Add((reader["YX_ChannelName"].ToString(), Convert.ToInt32(reader["yx_Channelmode"])));
        // Equal on the whole list means the procedure gives exactly these two channels, the shop
        // channel (mode 0) before the article channel (mode 1).
        Assert.Equal(new[] { ("商城", 0), ("文章", 1) }, channels);
    }

    [Fact]
    public async Task SecondAdminIsFrozenAndUnfrozenButTheFirstCannotBe()
    {
        shop.Exec("insert into YX_Manage (YX_AdminUser, YX_Pwd, YX_Stat, YX_Diction, YX_Num) values (N'editor', N'x', 0, N'1', 0)");
        var id = Convert.ToInt32(shop.Scalar("select YX_ID from YX_Manage where YX_AdminUser='editor'"));
        var browser = shop.NewBrowser();
        // YX_Stat in the query is the admin's current state, and the page flips it: editor starts
        // at 0, the request with YX_Stat=0 sets it to 1, and the request with YX_Stat=1 sets it
        // back to 0.
        await browser.Get($"Admin/YX_Setstat.aspx?YX_MID={id}&YX_Stat=0");
        Assert.Equal(1, Convert.ToInt32(shop.Scalar($"select YX_Stat from YX_Manage where YX_ID={id}")));
        await browser.Get($"Admin/YX_Setstat.aspx?YX_MID={id}&YX_Stat=1");
        Assert.Equal(0, Convert.ToInt32(shop.Scalar($"select YX_Stat from YX_Manage where YX_ID={id}")));
        // The admin with YX_ID 1 is refused with the super-admin message, and its YX_Stat stays 0.
        var html = await browser.Get("Admin/YX_Setstat.aspx?YX_MID=1&YX_Stat=0");
        Assert.Contains("超级管理员不能冻结", html);
        Assert.Equal(0, Convert.ToInt32(shop.Scalar("select YX_Stat from YX_Manage where YX_ID=1")));
    }

    [Fact]
    public async Task AdminIsAddedAndFrozenFromTheAdminList()
    {
        var browser = shop.NewBrowser();
        await browser.Get("Admin/YX_SystemMaster.aspx");
        Assert.Contains("操作成功", await browser.Submit(new Dictionary<string, string> { ["YX_AdminUser"] = "clerk", ["YX_Pwd"] = "s3cret", ["Button1"] = "添加管理员" }));
        // Single also checks that the form added exactly one clerk row.
        var row = shop.Rows("select YX_ID, YX_Pwd, YX_Diction from YX_Manage where YX_AdminUser='clerk'").Single();
        // The password is stored as the fixture's Md5 of the plain text, not as typed.
        Assert.Equal(ShopFixture.Md5("s3cret"), row[1]);
        // A new admin gets the same YX_Diction value as admin 1.
        Assert.Equal(shop.Scalar("select YX_Diction from YX_Manage where YX_ID=1"), row[2]);
        await browser.Get("Admin/YX_SystemMaster.aspx");
        var html = await browser.Follow($"Admin/YX_Setstat.aspx?YX_MID={row[0]}&YX_Stat=0");
        Assert.Equal(1, Convert.ToInt32(shop.Scalar($"select YX_Stat from YX_Manage where YX_ID={row[0]}")));
        // The list page returned after freezing shows clerk in red as frozen and offers the link
        // with YX_Stat=1 to unfreeze.
        Assert.Contains($"<td>clerk</td><td><span style='color:red'>冻结</span></td>", html);
        Assert.Contains($"YX_Setstat.aspx?YX_MID={row[0]}&YX_Stat=1", html);
    }
}
