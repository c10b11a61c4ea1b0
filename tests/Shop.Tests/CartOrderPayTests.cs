/*
 * Drives the shop front with Browser sessions and checks each outcome in both the returned HTML
 * and the database, through the shared ShopFixture. The helpers insert products and delivery
 * methods as raw rows. They log a member in with a browser that does not follow redirects, so a
 * test can read Status and Location after saving an order or starting a payment. They also rebuild
 * the gateway's MD5 signature, both to compare it with what the shop sends and to build returns. A
 * test fills the cart with temp.aspx, confirms with OrderOk.aspx?flag=Add and saves with
 * flag=SaveOrder. Saving uses what the member's session kept from the confirmation, so the calls
 * must come in that order.
 */
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Shop.Tests;

/// <summary>The shop front's cart (temp.aspx), order form (OrderOk.aspx), payment request (StandardPay.aspx)
/// and the gateway's return (Alipay_Return.aspx); the gateway itself is never contacted.</summary>
[Collection("shop")]
public class CartOrderPayTests(ShopFixture shop)
{
    /// <summary>
    /// Inserts a product that is verified (YX_Veri=1), has 10 in stock and none sold, and returns
    /// the value the tests use as its YX_ID. The code column is "BM" plus the length of the name,
    /// so names of equal length share a code.
    /// </summary>
    int Product(string name, double price, double weight) =>
        shop.Insert("YX_Product", "YX_ProductName,YX_BMa,YX_ProPrice,YX_ProWeight,YX_KcNum,YX_XSNum,YX_Veri", $"N'{name}','BM{name.Length}',{price},{weight},10,0,1");

    /// <summary>
    /// A delivery method: the first price covers weight up to firstWeight, and perUnit is added for
    /// each unit beyond it. With 8, 2, 3, a weight of 3 costs 8 + 1 × 3 = 11. The returned id is
    /// what the order form posts as 2_rid.
    /// </summary>
    int Delivery(string name, double first, double firstWeight, double perUnit) =>
        shop.Insert("YX_Matches", "YX_DowryType,YX_Qdprice,YX_QdWeight,YX_XFDW", $"N'{name}',{first},{firstWeight},{perUnit}");

    /// <summary>A member who has logged in through the member log-in page; the browser does not follow redirects.</summary>
    async Task<Browser> Member(string name)
    {
        // Inserts the member only when no row has that name, so calling Member twice with one name
        // adds no duplicate row.
        if (Convert.ToInt32(shop.Scalar($"select count(*) from YX_UserInfo where YX_User=N'{name}'")) == 0)
            shop.Exec($"insert into YX_UserInfo (YX_User, YX_UserPassWd, YX_UserEmail) values (N'{name}', '{ShopFixture.Md5("pw")}', 'm@shop.localhost')");
        // Because redirects are not followed, tests see the 302 and its Location from SaveOrder
        // and StandardPay, not the page they lead to.
        return await shop.LogIn(name, followRedirects: false);
    }

    /// <summary>
    /// Builds a new dictionary on each call, so a test can change or remove keys (as the refusal
    /// test does) without affecting others. 1_rid carries the payment by name and 2_rid the
    /// delivery method by id.
    /// </summary>
    static Dictionary<string, string> OrderForm(int delivery) => new()
    {
        ["shr"] = "张三", ["Post"] = "200000", ["Email"] = "zs@shop.localhost", ["Tel"] = "021-1234",
        ["addr"] = "上海市南京路1号", ["BZ"] = "请尽快", ["1_rid"] = "支付宝", ["2_rid"] = delivery.ToString(),
    };

    /// <summary>
    /// Assert.Single fails unless exactly one row comes back. The columns are compared as boxed
    /// values, so the expected array must use the stored types, e.g. 47m for a decimal sum and 10.0
    /// for a double price.
    /// </summary>
    object[] Read(string sql) => Assert.Single(shop.Rows(sql));

    /// <summary>
    /// The colon after the label is the full-width one the pages use, so a half-width colon would
    /// not match.
    /// </summary>
    static string Row(string label, string value) => $"<td>{label}：</td><td>{value}</td>";

    /// <summary>
    /// Lower-case hex of the MD5 of the UTF-8 bytes, the form the sign field is compared in.
    /// </summary>
    static string Md5(string s) => Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(s)));

    /// <summary>name=value of the non-empty fields but sign and sign_type, sorted by name, joined with &amp;.</summary>
    static string Signed(IEnumerable<KeyValuePair<string, string>> fields) =>
        string.Join("&", fields.Where(f => f.Value != "" && f.Key is not "sign" and not "sign_type").OrderBy(f => f.Key, StringComparer.Ordinal).Select(f => f.Key + "=" + f.Value));

    /// <summary>What the product page's buy control writes: the page's scripts that name showBuyType, run with document.write.</summary>
    static string BuyControl(string html)
    {
        // Collects everything the scripts write, in call order.
        var written = new StringBuilder();
        var engine = new Jint.Engine().SetValue("write", new Action<string>(s => written.Append(s)));
        // The page scripts call document.write, so a minimal document object forwards write to the
        // .NET delegate.
        engine.Execute("var document = { write: write };");
        // Only scripts that mention showBuyType run, in page order and in one engine, so a
        // function defined in one is still there when a later one calls it. Every other script is
        // skipped.
        foreach (Match m in Regex.Matches(html, "<script[^>]*>(.*?)</script>", RegexOptions.Singleline))
            if (m.Groups[1].Value.Contains("showBuyType")) engine.Execute(m.Groups[1].Value);
        return written.ToString();
    }

    /// <summary>
    /// A member's product with a 7-day period and the shop's own product both render the same
    /// add-to-cart link. Following it carries the product through confirmation to a saved order.
    /// </summary>
    [Fact]
    public async Task ProductsOnSaleShowTheBuyLinkThatPutsThemInTheCart()
    {
        int own = Product("本店茶壶", 8, 1), member = Product("会员茶盘", 9, 1), post = Delivery("茶具平邮", 5, 1, 1);
        shop.Exec($"update YX_Product set YX_Proyxq=7,YX_UserId=1 where YX_ID={member}");   // a member's product runs 7 days; the shop's own has no period
        var b = await Member("钱八");
        foreach (var pro in new[] { member, own })
            Assert.Contains($"<a href=\"temp.aspx?Action=add&YX_ProID={pro}\">", BuyControl(await b.Get($"ShowProduct.aspx?YX_MID={pro}")));
        // b.Html is still the page fetched on the loop's last pass (the shop's own product), so
        // the link followed adds that product.
        await b.Get(Regex.Match(BuyControl(b.Html), "href=\"([^\"]+)").Groups[1].Value);
        Assert.Contains("本店茶壶", b.Html);
        await b.Post("OrderOk.aspx?flag=Add", OrderForm(post));
        await b.Post("OrderOk.aspx?flag=SaveOrder", new Dictionary<string, string>());
        Assert.Contains("OkOrderSave.aspx?order=", b.Location.OriginalString);
    }

    /// <summary>
    /// Each change takes a product off sale: no stock, a 1-day period that began two days ago, or
    /// the auction type. The buy control must then write exactly the state text twice and no link,
    /// which is why the assertion is an equality.
    /// </summary>
    [Fact]
    public async Task ProductsNotOnSaleShowOnlyTheirState()
    {
        foreach (var (change, state) in new[] { ("YX_KcNum=0", "已售完"), ("YX_Proyxq=1,YX_Addtime=dateadd(day,-2,getdate())", "已结束"), ("YX_Progmfs=1,YX_Proyxq=3", "拍卖中") })
        {
            int pro = Product("停售茶杯", 3, 1);
            shop.Exec($"update YX_Product set {change} where YX_ID={pro}");
            Assert.Equal(state + state, BuyControl(await shop.NewBrowser().Get($"ShowProduct.aspx?YX_MID={pro}")));
        }
    }

    /// <summary>
    /// Camera 12.34 × 3 with weight 1.2; the phone is removed. Goods 37.02 show as 37 once
    /// confirmed, delivery stays at the first price 10, and the total is 47.
    /// </summary>
    [Fact]
    public async Task MemberCartsTwoProductsChangesCountRemovesOneAndOrders()
    {
        int camera = Product("购物相机", 12.34, 1.2), phone = Product("购物手机", 5.55, 0.6), post = Delivery("购物平邮", 10, 1, 5);
        var b = await Member("张三");
        await b.Get($"temp.aspx?Action=add&YX_ProID={camera}");
        await b.Get($"temp.aspx?Action=add&YX_ProID={phone}");
        // PostBack sends the cart form's hidden fields along with the new count and the Edit
        // button, as pressing it would.
        await b.PostBack(new Dictionary<string, string> { ["num_" + camera] = "3", ["Edit"] = "修改数量" });
        Assert.Contains($"name=\"num_{camera}\" value=\"3\"", b.Html);
        // The cart shows the exact sum 3 × 12.34 = 37.02; only the confirmation page rounds it to
        // one decimal (37.0, shown as 37).
        Assert.Contains("<td>37.02</td>", b.Html);
        Assert.DoesNotContain("购物手机", await b.Get($"temp.aspx?Action=del&YX_ProID={phone}"));

        var html = await b.Post("OrderOk.aspx?flag=Add", OrderForm(post));
        Assert.Contains(Row("商品金额", "37"), html);
        Assert.Contains(Row("货运方式", "购物平邮(10元)"), html);
        Assert.Contains(Row("总金额", "47"), html);
        Assert.Contains("购物相机", html);

        await b.Post("OrderOk.aspx?flag=SaveOrder", new Dictionary<string, string>());
        Assert.Equal(HttpStatusCode.Found, b.Status);
        // The regex also fixes the sum passed in the redirect, SumPri=47; a different total leaves
        // the group empty and the date parse below fails.
        var order = Regex.Match(b.Location.OriginalString, @"OkOrderSave\.aspx\?order=(\d+)&SumPri=47&").Groups[1].Value;
        // The order number is the time to the millisecond, each part at its full width: no two times give one number.
        Assert.InRange(DateTime.ParseExact(order, "yyyyMMddHHmmssfff", null), DateTime.Now.AddMinutes(-2), DateTime.Now);
        // The sum is stored as decimal and the delivery price as double. The delivery type holds
        // the method's id as text, and the payment holds its name.
        Assert.Equal(new object[] { "张三", 47m, 10.0, post.ToString(), "支付宝", "张三", "200000", 1 },
            Read($"select YX_OrderUser,YX_SumPrice,YX_DGoodsPrice,YX_DGoodsType,YX_PaymentType,YX_RGoodsUser,YX_RGoodsCode,YX_Ok from YX_OrderForm where YX_OrderFormID='{order}'"));
        // Only one item row is saved, because the phone left the cart before confirming.
        Assert.Equal(1, Convert.ToInt32(shop.Scalar($"select count(*) from YX_Shoping where YX_OrderID='{order}'")));
        Assert.Equal(new object[] { camera, 3, 12.34, "张三" }, Read($"select YX_ProID,YX_OrderProNum,YX_Price,YX_User from YX_Shoping where YX_OrderID='{order}'"));
        // Saving moves the ordered count from stock to sold: 10 − 3 = 7 and 0 + 3 = 3.
        Assert.Equal(new object[] { 7, 3 }, Read($"select YX_KcNum,YX_XSNum from YX_Product where YX_ID={camera}"));
        Assert.Contains("购物车是空的", await b.Get("temp.aspx"));
        // A second press, the confirmed data still in the session: refused, and no order without items.
        var orders = shop.Scalar("select count(*) from YX_OrderForm");
        // The order count is read before and after, so the equality proves the refused second save
        // inserted nothing.
        Assert.EndsWith("alert('请选择商品');location.href='Default.aspx';</script>", await b.Post("OrderOk.aspx?flag=SaveOrder", new Dictionary<string, string>()));
        Assert.Equal(orders, shop.Scalar("select count(*) from YX_OrderForm"));
    }

    /// <summary>
    /// The product is deleted between confirmation and saving. The save must then do nothing: no
    /// redirect, no new order, no change to the kept product's stock, and the cart still holds it.
    /// </summary>
    [Fact]
    public async Task AnOrderWhoseProductIsGoneIsNotSavedAndTheCartStays()
    {
        int kept = Product("留下的商品", 6, 1), gone = Product("下架的商品", 4, 1);
        var b = await Member("周九");
        await b.Get($"temp.aspx?Action=add&YX_ProID={kept}");
        await b.Get($"temp.aspx?Action=add&YX_ProID={gone}");
        await b.Post("OrderOk.aspx?flag=Add", OrderForm(Delivery("下架平邮", 5, 1, 1)));
        shop.Exec($"delete from YX_Product where YX_ID={gone}");
        var orders = shop.Scalar("select count(*) from YX_OrderForm");
        await b.Post("OrderOk.aspx?flag=SaveOrder", new Dictionary<string, string>());
        Assert.NotEqual(HttpStatusCode.Found, b.Status);
        Assert.Equal(orders, shop.Scalar("select count(*) from YX_OrderForm"));
        Assert.Equal(new object[] { 10, 0 }, Read($"select YX_KcNum,YX_XSNum from YX_Product where YX_ID={kept}"));
        Assert.Contains("留下的商品", await b.Get("temp.aspx"));
    }

    /// <summary>
    /// Gives payment row 1 a key and partner and adds a remittance account. Orders are then saved
    /// with each payment type, and the redirect target page is opened.
    /// </summary>
    [Fact]
    public async Task ASavedCartOrderShowsItselfAndLeadsToThePaymentOrToTheRemittanceAccount()
    {
        shop.Exec("update YX_Onlinepayment set YX_HankXX='K-SITE',YX_HankUser='2088-S',YX_HankOk=1 where YX_ID=1");
        shop.Exec("insert into YX_Remittance (YX_HKFution,YX_HKContent,YX_Username,YX_ZHao) values (N'邮局汇款',N'汇款后请留言',N'网上商城','6222-0009')");
        int pro = Product("保存商品", 20, 1), post = Delivery("保存平邮", 6, 1, 2);
        var b = await Member("孙七");
        // Each call adds the product again, because a successful save empties the cart.
        async Task<string> Order(string payment)
        {
            await b.Get($"temp.aspx?Action=add&YX_ProID={pro}");
            var form = OrderForm(post);
            form["1_rid"] = payment;
            await b.Post("OrderOk.aspx?flag=Add", form);
            await b.Post("OrderOk.aspx?flag=SaveOrder", new Dictionary<string, string>());
            return await b.Get(b.Location.OriginalString);
        }
        var html = await Order("支付宝");
        // The newest order is the one just saved; saved[0] is its row id and saved[1] its order
        // number.
        var saved = Read("select YX_ID,YX_OrderFormID from YX_OrderForm where YX_ID=(select max(YX_ID) from YX_OrderForm)");
        Assert.Contains(Row("订单编号", $"{saved[1]}"), html);
        // 20 for the goods plus 6 delivery, since a weight of 1 stays within the first weight of
        // 1: 26. The three rows must appear adjacent and in this order.
        Assert.Contains(Row("总金额", "26元") + "</tr>\n<tr>" + Row("运费", "6元") + "</tr>\n<tr>" + Row("付款方式", "支付宝"), html);
        Assert.Contains($"<a href=\"VipUser/Yx_OrderSearch.aspx?type=1&id={saved[1]}\">", html);
        // The payment link names the order by row id, while the search link above uses the order
        // number.
        Assert.Contains($"<a href=\"StandardPay.aspx?yx_id={saved[0]}&YX_proID=0\">", html);
        await b.Get($"StandardPay.aspx?yx_id={saved[0]}&YX_proID=0");
        // StandardPay answers with a redirect to the gateway. The fee is given with two decimals,
        // and the partner comes from payment row 1.
        Assert.StartsWith("https://www.alipay.com/cooperate/gateway.do?", b.Location.AbsoluteUri);
        var q = HttpUtility.ParseQueryString(b.Location.Query);
        Assert.Equal(("26.00", "2088-S"), (q["total_fee"], q["partner"]));

        html = await Order("邮局汇款");
        // A remittance order shows the account's payee, number and note, and offers no online
        // payment link.
        Assert.Contains(Row("汇款帐户", "收款人：网上商城，帐号：6222-0009，汇款后请留言"), html);
        Assert.DoesNotContain("StandardPay.aspx", html);
    }

    /// <summary>
    /// The payment row's YX_UserID matches the order's YX_UserID (9001), and the assertions expect
    /// this row's partner and key. The order starts at state 1, with the logged-in member as its
    /// buyer.
    /// </summary>
    [Fact]
    public async Task PaymentGoesToTheGatewaySignedAndOnlyACorrectlySignedReturnMarksItPaid()
    {
        shop.Exec("insert into YX_Onlinepayment (YX_HankName,YX_HankXX,YX_HankUser,YX_HankOk,YX_UserID,YX_AdiUser) values (N'支付宝','K-SECRET','2088-P',1,9001,'seller@shop.localhost')");
        var b = await Member("李四");
        int order = shop.Insert("YX_OrderForm", "YX_OrderFormID,YX_ProName,YX_SumPrice,YX_SumCount,YX_DGoodsType,YX_DGoodsPrice,YX_RGoodsUser,YX_RGoodsTel,YX_UserProMoble,YX_RGoodsAddr,YX_RGoodsCode,YX_UserID,YX_ReUserID,YX_OrderStart",
            "'PAY1',N'付款商品',99.5,2,'2',12,N'李四','010-888','13800000000',N'北京市长安街2号','100000',9001,(select YX_UserID from YX_UserInfo where YX_User=N'李四'),1");
        // Another member is refused the buyer's order, and gets nothing of it into the payment or the session.
        var other = await Member("吴十");
        // A member who is not the order's buyer gets an alert page with 200 OK, not a redirect to
        // the gateway.
        Assert.Contains("alert('参数错误')", await other.Get($"StandardPay.aspx?yx_id={order}&YX_proID=3"));
        Assert.Equal(HttpStatusCode.OK, other.Status);
        // A return read in that member's session finds no pending payment and times out.
        Assert.Contains("alert('操作超时!')", await other.Get("Alipay_Return.aspx?notify_id=n-1&sign=x"));
        await b.Get($"StandardPay.aspx?yx_id={order}&YX_proID=3");
        Assert.Equal(HttpStatusCode.Found, b.Status);
        Assert.StartsWith("https://www.alipay.com/cooperate/gateway.do?", b.Location.AbsoluteUri);
        var q = HttpUtility.ParseQueryString(b.Location.Query);
        var fields = q.AllKeys.ToDictionary(k => k, k => q[k]);
        // The subject is the product name followed by the order number. The amounts come from the
        // order row, formatted with two decimals, and the receiver fields from its delivery
        // columns.
        Assert.Equal(("付款商品PAY1", "99.50", "2", "EMS", "12.00", "BUYER_PAY", "2088-P", "seller@shop.localhost", "李四", "13800000000", "北京市长安街2号"),
            (fields["subject"], fields["total_fee"], fields["logistics_fee"], fields["logistics_payment"], fields["price"], fields["transport_type"],
             fields["partner"], fields["seller_email"], fields["receive_name"], fields["receive_mobile"], fields["receive_address"]));
        Assert.EndsWith("Alipay_Return.aspx", fields["return_url"]);
        // Rebuilds the sign from the sorted non-empty fields with the key appended directly, and
        // requires it to match the shop's.
        Assert.Equal(Md5(Signed(fields) + "K-SECRET"), fields["sign"]);

        var answer = new Dictionary<string, string> { ["notify_id"] = "n-1", ["out_trade_no"] = fields["out_trade_no"], ["total_fee"] = "99.50", ["trade_status"] = "TRADE_FINISHED" };
        // Each return asks the gateway over HTTP; three in a row must each answer at once.
        Task<string> Return(string sign) => b.Get(Url(sign)).WaitAsync(TimeSpan.FromSeconds(20));
        // Values are URL-encoded, and sign and sign_type are appended outside the set Signed
        // covers.
        string Url(string sign) => "Alipay_Return.aspx?" + string.Join("&", answer.Select(f => f.Key + "=" + HttpUtility.UrlEncode(f.Value))) + "&sign=" + sign + "&sign_type=MD5";
        // A return signed with the partner id instead of the key is refused, and the order stays
        // at state 1.
        Assert.Contains("alert('支付出现异常,请检测字付串')", await Return(Md5(Signed(answer) + "2088-P")));
        Assert.Equal(1, Convert.ToInt32(shop.Scalar($"select YX_OrderStart from YX_OrderForm where YX_ID={order}")));
        // The gateway confirms the notice it sent; the stand-in confirms only what a test says it sent to this partner.
        File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(shop.RunDir, "paygateway", "2088-P")).FullName, "n-1"), "true");
        // Two correct returns in a row both report success, and the order ends at state 2.
        for (int i = 0; i < 2; i++)
            Assert.Contains($"alert('支付成功');location.href='vipuser/Pay_state_info.aspx?YX_ID={order}&YX_proID=3'", await Return(Md5(Signed(answer) + "K-SECRET")));
        Assert.Equal(2, Convert.ToInt32(shop.Scalar($"select YX_OrderStart from YX_OrderForm where YX_ID={order}")));
    }

    /// <summary>
    /// Light goods 3.36 with weight 0.4: goods show 3.4, weight 0 and delivery 8, since 0.4 is
    /// within the first weight of 2. The total is 11.4.
    /// </summary>
    [Fact]
    public async Task DeliveryPriceIsTheFirstPriceUpToTheFirstWeightThenAddsPerUnitAndGoodsRoundToOneDecimal()
    {
        int light = Product("轻的商品", 3.36, 0.4), heavy = Product("重的商品", 19.98, 2.6), express = Delivery("规则快运", 8, 2, 3);
        var b = await Member("王五");
        await b.Get($"temp.aspx?Action=add&YX_ProID={light}");
        var html = await b.Post("OrderOk.aspx?flag=Add", OrderForm(express));
        Assert.Contains(Row("商品金额", "3.4") + "</tr>", html);
        Assert.Contains(Row("重量", "0"), html);
        Assert.Contains(Row("货运方式", "规则快运(8元)"), html);
        Assert.Contains(Row("总金额", "11.4"), html);

        await b.Get($"temp.aspx?Action=add&YX_ProID={heavy}");
        // The second add of the same product raises its count to 2, so the goods sum counts 19.98
        // twice.
        await b.Get($"temp.aspx?Action=add&YX_ProID={heavy}");
        html = await b.Post("OrderOk.aspx?flag=Add", OrderForm(express));
        Assert.Contains(Row("商品金额", "43.3"), html);  // 3.36 + 2 x 19.98 = 43.32
        Assert.Contains(Row("重量", "3"), html);          // each product's weight once: 0.4 + 2.6
        // 8 for the first 2 units of weight plus 3 for the one unit beyond: 11. The total is 43.3
        // + 11 = 54.3.
        Assert.Contains(Row("货运方式", "规则快运(11元)"), html);
        Assert.Contains(Row("总金额", "54.3"), html);
    }

    [Fact]
    public async Task RefusesMissingPaymentOrDeliveryAnEmptyCartAnUnconfirmedOrderAndAReturnWithoutAPayment()
    {
        int pro = Product("拒绝商品", 9, 1);
        var b = await Member("赵六");
        var form = OrderForm(Delivery("拒绝平邮", 5, 1, 1));
        // Saving and confirming with an empty cart both give the same "choose goods" alert.
        Assert.Contains("alert('请选择商品')", await b.Post("OrderOk.aspx?flag=SaveOrder", new Dictionary<string, string>()));
        Assert.Contains("alert('请选择商品')", await b.Post("OrderOk.aspx?flag=Add", form));
        await b.Get($"temp.aspx?Action=add&YX_ProID={pro}");
        // A filled cart that was never confirmed has nothing in the session to save, so the member
        // is told to buy again.
        Assert.Contains("alert('请从新购买，谢谢！')", await b.Post("OrderOk.aspx?flag=SaveOrder", new Dictionary<string, string>()));
        form.Remove("2_rid");
        Assert.Contains("alert('请选择货运方式！')", await b.Post("OrderOk.aspx?flag=Add", form));
        form.Remove("1_rid");
        // With both payment and delivery missing, the payment alert is the one shown, so payment
        // is checked first.
        Assert.Contains("alert('请选择支付方式！')", await b.Post("OrderOk.aspx?flag=Add", form));
        // StandardPay refuses both a missing id and an id with no order.
        Assert.Contains("alert('参数错误')", await b.Get("StandardPay.aspx"));
        Assert.Contains("alert('参数错误')", await b.Get("StandardPay.aspx?yx_id=99999&YX_proID=0"));
        // A return with no pending payment in the session times out and sends the member to the
        // member index.
        Assert.Contains("alert('操作超时!');location.href='VipUser/Managevip_index.aspx'", await b.Get("Alipay_Return.aspx?notify_id=n-2&sign=x"));
    }
}
