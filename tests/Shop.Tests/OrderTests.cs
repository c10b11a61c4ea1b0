/*
 * Runs the admin order pages end to end against the shared shop fixture. Each test first seeds its
 * own orders with Order, which writes an order row and one line item straight into the database.
 * The test then drives the pages through a fresh Browser, posting form fields by name, and checks
 * the resulting HTML and the database through shop.Scalar. State reads an order's status column,
 * so the tests can see each status change a page makes.
 */
using System.Net;
using Xunit;

namespace Shop.Tests;

/// <summary>The admin's orders: the unprocessed and processed lists, the order page and its states, the search.</summary>
[Collection("shop")]
public class OrderTests(ShopFixture shop)
{
    /// <summary>
    /// Shared by every instance and test in the class; it is bumped with Interlocked so that tests
    /// running in parallel never hand out the same suffix.
    /// </summary>
    static int seq;

    /// <summary>A confirmed order (YX_Ok=1 unless told) with one line item; returns its YX_ID, number in no.</summary>
    int Order(out string no, int start = 0, string date = null, int ok = 1)
    {
        // The number is "T", six digits of the time of day, then the counter, so orders made in
        // the same second still differ; Order reads the row back by this number, so it must be
        // unique.
        no = "T" + DateTime.Now.ToString("HHmmss") + Interlocked.Increment(ref seq);
        date ??= DateTime.Now.AddYears(1).ToString("yyyy-MM-dd HH:mm:ss");   // newest, so first in the lists
        // Sum 120.5, receiver 李四 and delivery fee 10 are fixed here, and later asserts compare
        // against them; start becomes YX_OrderStart (0 unprocessed, 1 processed) and ok becomes
        // YX_Ok.
        shop.Exec("insert into YX_OrderForm (YX_OrderFormID,YX_OrderUser,YX_SumPrice,YX_OrderDate,YX_RGoodsUser,YX_RGoodsEmail,YX_RGoodsTel," +
            "YX_RGoodsAddr,YX_RGoodsCode,YX_DGoodsType,YX_DGoodsPrice,YX_PaymentType,YX_PaymentPrice,YX_OrderStart,YX_Ok) values " +
            $"('{no}',N'张三',120.5,'{date}',N'李四','li@shop.localhost','010-1234',N'北京市',N'100000',N'快递',10,N'汇款',0,{start},{ok})");
        // The line item is tied to the order by number, not by YX_ID, and its product name 茶杯 is
        // what the order page test looks for.
        shop.Exec($"insert into YX_Shoping (YX_OrderID,YX_User,YX_ProBianMa,YX_ProName,YX_ProID,YX_OrderProNum,YX_Price,YX_ShopPrice) values ('{no}',N'张三','B01',N'茶杯',1,2,70,60)");
        // Reads back the generated YX_ID, which the pages take as YX_MID and the list forms take
        // in YX_CH.
        return Convert.ToInt32(shop.Scalar($"select YX_ID from YX_OrderForm where YX_OrderFormID='{no}'"));
    }

    /// <summary>
    /// Reads the status column that the list actions and the order page's DropDownList4 write.
    /// </summary>
    int State(int id) => Convert.ToInt32(shop.Scalar($"select YX_OrderStart from YX_OrderForm where YX_ID={id}"));

    [Fact]
    public async Task UnprocessedListShowsOnlyConfirmedOrdersNotYetProcessed()
    {
        Order(out var open);
        Order(out var done, start: 1);
        Order(out var unconfirmed, ok: 0);
        var html = await shop.NewBrowser().Get("Admin/Orderform/YX_Orderun.aspx");
        Assert.Contains(open, html);
        Assert.DoesNotContain(done, html);
        Assert.DoesNotContain(unconfirmed, html);
    }

    [Fact]
    public async Task ProcessedListShowsProcessedOrdersAndItsActionSetsThemBackToUnprocessed()
    {
        var id = Order(out var no, start: 1);
        var browser = shop.NewBrowser();
        Assert.Contains(no, await browser.Get("Admin/Orderform/YX_OrderOk.aspx"));
        // YX_CH carries the ticked order id and DropDownList1 picks the action; on the processed
        // list, action 1 puts the order back to status 0, so it then drops off this list.
        var html = await browser.Submit(new Dictionary<string, string> { ["YX_CH"] = id.ToString(), ["DropDownList1"] = "1", ["Button2"] = "执行" });
        Assert.Contains("alert('操作成功！')", html);
        Assert.Equal(0, State(id));
        Assert.DoesNotContain(no, await browser.Get("Admin/Orderform/YX_OrderOk.aspx"));
    }

    [Fact]
    public async Task OrderIsOpenedAndMovedThroughProcessedPaidAndShipped()
    {
        var id = Order(out var no);
        var browser = shop.NewBrowser();
        var html = await browser.Get($"Admin/Orderform/YX_OrderForm.aspx?YX_FS=Edit&YX_MID={id}");
        Assert.Contains($"<span id=\"Label3\">{no}</span>", html);
        Assert.Contains("茶杯", html);
        // Each round reloads the edit page before posting, then checks that the saved status
        // equals the value chosen, going 1 then 2 then 3.
        foreach (var state in new[] { 1, 2, 3 })
        {
            await browser.Get($"Admin/Orderform/YX_OrderForm.aspx?YX_FS=Edit&YX_MID={id}");
            html = await browser.Submit(new Dictionary<string, string> { ["DropDownList4"] = state.ToString(), ["Button1"] = "保存订单" });
            Assert.Contains("alert('操作成功！，信息已经发送！')", html);
            Assert.Equal(state, State(id));
        }
        // Changing only the status must leave the amounts and receiver as Order wrote them.
        Assert.Equal(120.5m, Convert.ToDecimal(shop.Scalar($"select YX_SumPrice from YX_OrderForm where YX_ID={id}")));
        Assert.Equal("李四", shop.Scalar($"select YX_RGoodsUser from YX_OrderForm where YX_ID={id}"));
        // After the last round the status drop-down renders 3 as selected.
        Assert.Contains("<option selected=\"selected\" value=\"3\">", await browser.Get($"Admin/Orderform/YX_OrderForm.aspx?YX_FS=Edit&YX_MID={id}"));
    }

    [Fact]
    public async Task SavingAnOrderKeepsTheEditedFieldsAndTheMailChoice()
    {
        var id = Order(out _);
        var browser = shop.NewBrowser();
        await browser.Get($"Admin/Orderform/YX_OrderForm.aspx?YX_FS=Edit&YX_MID={id}");
        // Send type 1 mails the receiver when both mail switches are on.
        MailReceiver.Start();
        shop.Exec("update YX_WebInfo set YX_Send=1");
        shop.Exec("update YX_UserParameter set YX_SenderEmail=1");
        // The finally block turns both mail switches back off even if the submit throws, so other
        // tests in the shared collection send no mail.
        try
        {
            await browser.Submit(new Dictionary<string, string> { ["T9"] = "12.5", ["TextBox5"] = "上海市", ["SendType"] = "RadioButton2", ["TextBox3"] = "buyer@shop.localhost", ["TextBox14"] = "已发货", ["Button1"] = "保存订单" });
        }
        finally
        {
            shop.Exec("update YX_WebInfo set YX_Send=0");
            shop.Exec("update YX_UserParameter set YX_SenderEmail=0");
        }
        Assert.Contains("alert('操作成功！，信息已经发送！')", browser.Html);
        Assert.True(MailReceiver.Got("buyer@shop.localhost"));
        Assert.Equal(12.5, Convert.ToDouble(shop.Scalar($"select YX_DGoodsPrice from YX_OrderForm where YX_ID={id}")));
        Assert.Equal("上海市", shop.Scalar($"select YX_RGoodsAddr from YX_OrderForm where YX_ID={id}"));
        // Choosing RadioButton2 is stored as send type 1, and the reloaded page shows that radio
        // checked.
        Assert.Equal(1, Convert.ToInt32(shop.Scalar($"select YX_SendType from YX_OrderForm where YX_ID={id}")));
        Assert.Contains("id=\"RadioButton2\" type=\"radio\" name=\"SendType\" value=\"RadioButton2\" checked=\"checked\"",
            await browser.Get($"Admin/Orderform/YX_OrderForm.aspx?YX_FS=Edit&YX_MID={id}"));
    }

    [Fact]
    public async Task NonNumericDeliveryFeeIsRefusedInTheBrowserAndLeavesTheOrderAsItWas()
    {
        var id = Order(out _);
        var browser = shop.NewBrowser();
        // Sent so the page is served as to a current desktop browser and renders the client
        // validator script that the next asserts look for.
        browser.UserAgent("Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/120.0 Safari/537.36");
        var html = await browser.Get($"Admin/Orderform/YX_OrderForm.aspx?YX_FS=Edit&YX_MID={id}");
        // The page's validator stops the form in the browser with its message.
        Assert.Contains("RegularExpressionValidator5.controltovalidate = \"T9\"", html);
        Assert.Contains("RegularExpressionValidator5.errormessage = \"送货费用必须是数字！\"", html);
        Assert.Contains("onsubmit=\"javascript:return window.WebForm_OnSubmit();\"", html);
        // Sent anyway, the server does not save it.
        await browser.Submit(new Dictionary<string, string> { ["T9"] = "十元", ["DropDownList4"] = "3", ["Button1"] = "保存订单" });
        Assert.DoesNotContain("操作成功", browser.Html);
        // Status stays 0 and the fee stays at the 10 that Order inserted, which shows that the
        // server rejected the whole post and not just the fee.
        Assert.Equal(0, State(id));
        Assert.Equal(10.0, Convert.ToDouble(shop.Scalar($"select YX_DGoodsPrice from YX_OrderForm where YX_ID={id}")));
    }

    [Fact]
    public async Task UnprocessedListMarksOrdersProcessedAndTheOrderListDeletesOrdersWithTheirItems()
    {
        var a = Order(out _);
        var b = Order(out var bNo);
        var browser = shop.NewBrowser();
        await browser.Get("Admin/Orderform/YX_Orderun.aspx");
        // The "x" is a non-numeric entry mixed in with a real id; only a moves to status 1 and b
        // stays at 0, so the bad entry neither stops nor widens the action.
        await browser.Submit(new Dictionary<string, string> { ["YX_CH"] = $"{a},x", ["DropDownList1"] = "2", ["Button2"] = "执行" });
        Assert.Equal(1, State(a));
        Assert.Equal(0, State(b));
        await browser.Get("Admin/Orderform/YX_OrderForm.aspx");
        // On the full order list, action 3 deletes; the asserts then check that both the order row
        // and its line items, found by order number, are gone.
        await browser.Submit(new Dictionary<string, string> { ["YX_CH"] = $"{b}", ["DropDownList1"] = "3", ["Button2"] = "执行" });
        Assert.Contains("alert('操作成功！')", browser.Html);
        Assert.Equal(0, Convert.ToInt32(shop.Scalar($"select count(*) from YX_OrderForm where YX_ID={b}")));
        Assert.Equal(0, Convert.ToInt32(shop.Scalar($"select count(*) from YX_Shoping where YX_OrderID='{bNo}'")));
        Assert.Equal(1, State(a));
    }

    [Fact]
    public async Task SearchByNumberFindsTheOrderAndAnEmptySearchFindsNothing()
    {
        var id = Order(out var no, start: 1);
        var browser = shop.NewBrowser();
        await browser.Get("Admin/Orderform/Yx_OrderSearch.aspx");
        // The number is padded with spaces, so the search must trim it to find the order.
        var html = await browser.Submit(new Dictionary<string, string> { ["orderno"] = $" {no} ", ["Button1"] = "查询" });
        Assert.Contains(no, html);
        // The order was made with start 1, so the result row shows the red processed label.
        Assert.Contains("<font color=red>已处理</font>", html);
        Assert.Contains($"Yx_OrderForm.aspx?YX_FS=Edit&YX_MID={id}", html);
        Assert.Contains(no, await browser.Get($"Admin/Orderform/Yx_OrderForm.aspx?YX_FS=Edit&YX_MID={id}"));

        await browser.Get("Admin/Orderform/Yx_OrderSearch.aspx");
        html = await browser.Submit(new Dictionary<string, string> { ["orderno"] = "", ["Button1"] = "查询" });
        // An empty number finds nothing and shows the no-results message.
        Assert.Contains("无满足条件的信息结果！", html);
    }

    [Fact]
    public async Task DateSearchWithTheTwoCalendarsTakesTheWholeEndDay()
    {
        // Four orders are placed around the first of this month: at 10:00 on the first, at 23:30
        // on the second, early on the third, and late on the day before the first. A search from
        // the first to the second must take in 23:30 on the end day, which is only possible if the
        // whole end day counts.
        var first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        Order(out var onStart, date: first.ToString("yyyy-MM-dd 10:00:00"));
        Order(out var lateOnEnd, date: first.AddDays(1).ToString("yyyy-MM-dd 23:30:00"));
        Order(out var dayAfter, date: first.AddDays(2).ToString("yyyy-MM-dd 08:00:00"));
        Order(out var dayBefore, date: first.AddDays(-1).ToString("yyyy-MM-dd 20:00:00"));
        var browser = shop.NewBrowser();
        await browser.Get("Admin/Orderform/Yx_OrderSearch.aspx");
        // Switches the search form to its date mode before the calendar buttons are used.
        await browser.Submit(new Dictionary<string, string> { ["RadioButtonList1"] = "1" });
        foreach (var (button, calendar, day) in new[] { ("Button3", "Calendar1", first), ("Button4", "Calendar2", first.AddDays(1)) })
        {
            await browser.Submit(new Dictionary<string, string> { [button] = "选择日期" });
            // The Calendar postback argument is the day count since 2000-01-01; a date ten days
            // after it, for example, gives "10". The page must carry this exact argument before
            // the test posts it back.
            var arg = (day - new DateTime(2000, 1, 1)).Days.ToString();
            Assert.Contains($"__doPostBack('{calendar}','{arg}')", browser.Html);
            await browser.Submit(new Dictionary<string, string> { ["__EVENTTARGET"] = calendar, ["__EVENTARGUMENT"] = arg });
        }
        var html = await browser.Submit(new Dictionary<string, string> { ["Button2"] = "查询" });
        // The search redirects with its dates in the query string.
        Assert.Contains("did=", browser.Current.Query);
        Assert.Contains(onStart, html);
        Assert.Contains(lateOnEnd, html);
        Assert.DoesNotContain(dayAfter, html);
        Assert.DoesNotContain(dayBefore, html);
    }

    [Fact]
    public async Task DateSearchWithTheEndBoxLeftEmptyRunsThroughToday()
    {
        Order(out var today, date: DateTime.Today.ToString("yyyy-MM-dd 09:00:00"));
        Order(out var yesterday, date: DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd 09:00:00"));
        // Calls the search URL directly with an empty end date; today's order must show and
        // yesterday's must not, so the range starts at did and runs through today.
        var html = await shop.NewBrowser().Get($"Admin/Orderform/Yx_OrderSearch.aspx?didend=&did={DateTime.Today:yyyy-MM-dd}");
        Assert.Contains(today, html);
        Assert.DoesNotContain(yesterday, html);
    }
}
