// Stand-in for CommonAliPay (the payment gateway's client library, outside code): AliPay, with only the member
// the shop calls. It contacts nothing itself: it sends the browser to the gateway address it is given.
using System;

namespace CommonAliPay
{
    /// <summary>支付网关的交易</summary>
    public class AliPay
    {
        /// <summary>创建标准交易：把浏览器转到网关地址 gateway，带上商品 goods 的已签名请求</summary>
        public void CreateStandardTrade(string gateway, StandardGoods goods, System.Web.UI.Page page)
        {
            page.Response.Redirect(gateway + "?" + goods.QueryString);
        }
    }
}
