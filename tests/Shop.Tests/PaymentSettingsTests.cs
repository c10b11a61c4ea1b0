/*
 * Checks the admin payment settings pages: the gateway key and partner form, the remittance
 * account and delivery method lists with their add, edit and delete actions, and the two online
 * payment accounts. Each test drives the pages with a fresh Browser from the shared fixture and
 * then reads the saved rows with shop.Scalar or shop.Rows. Some tests change shared tables and
 * restore them in finally blocks.
 */
using Xunit;

namespace Shop.Tests;

/// <summary>The admin's payment settings: the gateway key, remittance accounts, delivery methods, online accounts.</summary>
[Collection("shop")]
public class PaymentSettingsTests(ShopFixture shop)
{
    [Fact]
    public async Task GatewayKeyAndPartnerAreSavedCleanedAndAnEmptyOneIsRefused()
    {
        var browser = shop.NewBrowser();
        await browser.Get("Admin/Orderform/YX_Abipay.aspx");
        // Spaces, angle brackets and quote characters are stripped before saving: " k9 x<'" is
        // stored as "k9x" and the partner loses its double quote.
        var html = await browser.Submit(new Dictionary<string, string> { ["paykey"] = " k9 x<'", ["paypartner"] = "2088\"01", ["Button1"] = "保存" });
        Assert.Contains("alert('数据更成功！')", html);
        Assert.Equal("k9x", shop.Scalar("select Yx_Key from Yx_Abipay"));
        Assert.Equal("208801", shop.Scalar("select Yx_Partner from Yx_Abipay"));
        Assert.Contains("value=\"k9x\"", await browser.Get("Admin/Orderform/YX_Abipay.aspx"));

        // " <> " strips to nothing, so the partner counts as empty; the form is refused and the
        // key saved earlier is unchanged.
        html = await browser.Submit(new Dictionary<string, string> { ["paykey"] = "new", ["paypartner"] = " <> ", ["Button1"] = "保存" });
        Assert.Contains("alert('请输入完整信息！')", html);
        Assert.Equal("k9x", shop.Scalar("select Yx_Key from Yx_Abipay"));
    }

    [Fact]
    public async Task AFailedSaveOfTheGatewayKeyShowsTheErrorNotSuccess()
    {
        var browser = shop.NewBrowser();
        await browser.Get("Admin/Orderform/YX_Abipay.aspx");
        shop.Exec("alter table Yx_Abipay rename to Yx_Abipay_away");   // the update then fails
        string html;
        // The finally block renames the table back even if the submit throws, since the other
        // tests in the collection read Yx_Abipay.
        try { html = await browser.Submit(new Dictionary<string, string> { ["paykey"] = "k1", ["paypartner"] = "p1", ["Button1"] = "保存" }); }
        finally { shop.Exec("alter table Yx_Abipay_away rename to Yx_Abipay"); }
        // The page must show its error message, not the success alert.
        Assert.Contains("更新支付宝接口信息时出错！", html);
        Assert.DoesNotContain("数据更成功", html);
    }

    [Fact]
    public async Task RemittanceAccountIsAddedEditedAndDeleted()
    {
        var browser = shop.NewBrowser();
        await browser.Get("Admin/Matches/YX_PaymentType.aspx");
        // Adds a remittance account through the add fields; TextBox2 holds the account number.
        await browser.Submit(new Dictionary<string, string> { ["TextBox4"] = "工商银行汇款", ["TextBox1"] = "网上商城", ["TextBox2"] = "6222 0001", ["TextBox9"] = "汇款后请来电", ["Button2"] = "添加" });
        Assert.Contains("alert('操作成功！')", browser.Html);
        // Finds the new row by its method name to get the id that the edit and delete links use.
        var id = Convert.ToInt32(shop.Scalar("select YX_ID from YX_Remittance where YX_HKFution=N'工商银行汇款'"));
        Assert.Contains("6222 0001", await browser.Get("Admin/Matches/YX_PaymentType.aspx"));

        Assert.Contains("value=\"汇款后请来电\"", await browser.Get($"Admin/Matches/YX_PaymentType.aspx?YX_FS=Edit&YX_MID={id}"));
        // On the edit form the account number is TextBox6; only that field is changed.
        await browser.Submit(new Dictionary<string, string> { ["TextBox6"] = "6222 0002", ["Button1"] = "保存" });
        Assert.Equal("6222 0002", shop.Scalar($"select YX_ZHao from YX_Remittance where YX_ID={id}"));
        // The account name given at add time survives the edit.
        Assert.Equal("网上商城", shop.Scalar($"select YX_Username from YX_Remittance where YX_ID={id}"));

        await browser.Get($"Admin/Matches/YX_PaymentType.aspx?YX_FS=Del&YX_MID={id}");
        // Deleting redirects back to the bare list page.
        Assert.EndsWith("/YX_PaymentType.aspx", browser.Current.AbsolutePath);
        Assert.Equal(0, Convert.ToInt32(shop.Scalar($"select count(*) from YX_Remittance where YX_ID={id}")));
    }

    [Fact]
    public async Task DeliveryMethodIsAddedEditedAndDeletedAndTheOrderPageOffersIt()
    {
        // Puts a second method into the table ahead of the one the test adds.
        shop.Exec("insert into YX_Matches (YX_DowryType,YX_Qdprice,YX_QdWeight,YX_XFDW) values (N'普通快递',10,1,5)");
        var browser = shop.NewBrowser();
        await browser.Get("Admin/Matches/YX_Matches.aspx");
        await browser.Submit(new Dictionary<string, string> { ["TextBox4"] = "特快专递", ["TextBox6"] = "20", ["TextBox7"] = "1", ["TextBox8"] = "8.5", ["Button2"] = "添加" });
        Assert.Contains("alert('操作成功！')", browser.Html);
        var id = Convert.ToInt32(shop.Scalar("select YX_ID from YX_Matches where YX_DowryType=N'特快专递'"));
        // The list prints the per-unit fee with two decimals, so 8.5 shows as 8.50.
        Assert.Contains("<td>8.50</td>", await browser.Get("Admin/Matches/YX_Matches.aspx"));

        var html = await browser.Get($"Admin/Matches/YX_Matches.aspx?YX_FS=Edit&YX_MID={id}");
        Assert.Contains("value=\"20.00\"", html);
        // Only the per-unit fee is changed; the next assert checks that the start price stays at
        // 20.
        await browser.Submit(new Dictionary<string, string> { ["TextBox5"] = "9", ["Button1"] = "保存" });
        Assert.Equal(9.0, Convert.ToDouble(shop.Scalar($"select YX_XFDW from YX_Matches where YX_ID={id}")));
        Assert.Equal(20.0, Convert.ToDouble(shop.Scalar($"select YX_Qdprice from YX_Matches where YX_ID={id}")));

        // Inserts a bare confirmed order so that its edit page can list the delivery methods.
        shop.Exec("insert into YX_OrderForm (YX_OrderFormID,YX_OrderUser,YX_Ok) values ('M1',N'张三',1)");
        var order = shop.Scalar("select YX_ID from YX_OrderForm where YX_OrderFormID='M1'");
        Assert.Contains("<option value=\"特快专递\">特快专递</option>", await browser.Get($"Admin/Orderform/YX_OrderForm.aspx?YX_FS=Edit&YX_MID={order}"));
        // Choosing the method posts back from DropDownList2, and the page copies the method name
        // into TextBox8.
        html = await browser.Submit(new Dictionary<string, string> { ["__EVENTTARGET"] = "DropDownList2", ["DropDownList2"] = "特快专递" });
        Assert.Contains("value=\"特快专递\" name=\"TextBox8\"", html);

        await browser.Get($"Admin/Matches/YX_Matches.aspx?YX_FS=Del&YX_MID={id}");
        Assert.Equal(0, Convert.ToInt32(shop.Scalar($"select count(*) from YX_Matches where YX_ID={id}")));
    }

    [Fact]
    public async Task NonNumericPriceOrIdAddsOrOpensNothing()
    {
        var browser = shop.NewBrowser();
        var before = Convert.ToInt32(shop.Scalar("select count(*) from YX_Matches"));
        await browser.Get("Admin/Matches/YX_Matches.aspx");
        // A price of 五元 is not a number, so nothing is added and the row count is unchanged.
        await browser.Submit(new Dictionary<string, string> { ["TextBox4"] = "平邮", ["TextBox6"] = "五元", ["Button2"] = "添加" });
        Assert.DoesNotContain("操作成功", browser.Html);
        Assert.Equal(before, Convert.ToInt32(shop.Scalar("select count(*) from YX_Matches")));

        // An id of "1x" or a missing id gives the illegal operation alert instead of opening a
        // form.
        Assert.Contains("alert('非法操作！')", await browser.Get("Admin/Matches/YX_Matches.aspx?YX_FS=Edit&YX_MID=1x"));
        Assert.Contains("alert('非法操作！')", await browser.Get("Admin/Matches/YX_PaymentType.aspx?YX_FS=Edit"));
    }

    [Fact]
    public async Task BothOnlineAccountsAreEditedAndSwitchedOnAndOff()
    {
        var browser = shop.NewBrowser();
        await browser.Get("Admin/Matches/YX_OnlineHK.aspx");
        // Button1 saves account row 1, and the ticked CheckBox1 sets its YX_HankOk to 1.
        await browser.Submit(new Dictionary<string, string> { ["TextBox3"] = "2088001", ["TextBox4"] = "key1", ["TextBox7"] = "pay@shop.localhost", ["CheckBox1"] = "on", ["Button1"] = "保存" });
        Assert.Contains("alert('操作成功！')", browser.Html);
        Assert.Equal(1, Convert.ToInt32(shop.Scalar("select YX_HankOk from YX_Onlinepayment where YX_ID=1")));
        Assert.Equal("pay@shop.localhost", shop.Scalar("select YX_AdiUser from YX_Onlinepayment where YX_ID=1"));
        // The payment page reads the account by position: key third, partner fourth, receiving account seventh.
        Assert.Equal("key1|2088001|pay@shop.localhost", Row(1));

        var html = await browser.Get("Admin/Matches/YX_OnlineHK.aspx");
        Assert.Contains("id=\"CheckBox1\" type=\"checkbox\" name=\"CheckBox1\" checked=\"checked\"", html);
        // Button2 saves account row 2 only; row 1 keeps its switch on.
        await browser.Submit(new Dictionary<string, string> { ["TextBox1"] = "网上银行", ["TextBox5"] = "B2", ["Button2"] = "保存" });
        Assert.Equal("B2", shop.Scalar("select YX_HankUser from YX_Onlinepayment where YX_ID=2"));
        Assert.Equal(1, Convert.ToInt32(shop.Scalar("select YX_HankOk from YX_Onlinepayment where YX_ID=1")));

        await browser.Get("Admin/Matches/YX_OnlineHK.aspx");
        // A null value leaves the box out of the post, as an unticked checkbox is, so row 1 is
        // switched off.
        await browser.Submit(new Dictionary<string, string> { ["CheckBox1"] = null!, ["Button1"] = "保存" });
        Assert.Equal(0, Convert.ToInt32(shop.Scalar("select YX_HankOk from YX_Onlinepayment where YX_ID=1")));
    }

    string Row(int id)
    {
        // Takes the first row that matches the id, which must exist.
        var r = shop.Rows($"select * from YX_Onlinepayment where YX_ID={id}")[0];
        // Joins the columns at zero-based positions 2, 3 and 6 so one assert can check their
        // order.
        return $"{r[2]}|{r[3]}|{r[6]}";
    }
}
