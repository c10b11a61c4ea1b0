// Stand-in for CommonAliPay (the payment gateway's client library, outside code): StandardGoods, the goods of
// one standard trade, with only the members the shop calls (StandardPay.aspx). Each constructor argument and
// property becomes one field of the request, named as the caller names what it passes; the request is
// signed with MD5 over the fields sorted by name plus the security code, the way Alipay_Return.aspx checks
// the gateway's answer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace CommonAliPay
{
    /// <summary>标准交易的商品信息：构造参数与属性各为请求的一个字段，Sign 为签名</summary>
    public class StandardGoods
    {
        private readonly SortedDictionary<string, string> fields = new SortedDictionary<string, string>(StringComparer.Ordinal);
        private readonly string securityCode;
        private readonly string signType;

        /// <summary>
        /// service 接口名，partner 合作者身份，securityCode 安全校验码（签名密钥，不放入请求），signType 签名方式，
        /// subject 商品名称，outTradeNo 交易号，totalFee 金额，logisticsFee 数量，sellerEmail、buyerEmail 帐号，
        /// logisticsPayment 物流类型（EMS、POST），price 物流费用，transportType 物流费用的支付方（BUYER_PAY、SELLER_PAY），paymentType 支付类型
        /// </summary>
        public StandardGoods(string service, string partner, string securityCode, string signType, string subject, string outTradeNo,
            decimal totalFee, int logisticsFee, string sellerEmail, string buyerEmail, string logisticsPayment, decimal price,
            string transportType, string paymentType)
        {
            this.securityCode = securityCode;
            this.signType = signType;
            fields["service"] = service;
            fields["partner"] = partner;
            fields["subject"] = subject;
            fields["out_trade_no"] = outTradeNo;
            fields["total_fee"] = Money(totalFee);
            fields["logistics_fee"] = logisticsFee.ToString(CultureInfo.InvariantCulture);
            fields["seller_email"] = sellerEmail;
            fields["buyer_email"] = buyerEmail;
            fields["logistics_payment"] = logisticsPayment;
            fields["price"] = Money(price);
            fields["transport_type"] = transportType;
            fields["payment_type"] = paymentType;
        }

        private static string Money(decimal d)
        {
            return d.ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>折扣</summary>
        public decimal Discount { set { fields["discount"] = Money(value); } }

        /// <summary>商品描述</summary>
        public string Body { set { fields["body"] = value; } }

        /// <summary>收货人姓名</summary>
        public string Receive_Name { set { fields["receive_name"] = value; } }

        /// <summary>收货人电话</summary>
        public string Receive_Phone { set { fields["receive_phone"] = value; } }

        /// <summary>收货人手机</summary>
        public string Receive_Mobile { set { fields["receive_mobile"] = value; } }

        /// <summary>收货人地址</summary>
        public string Receive_Address { set { fields["receive_address"] = value; } }

        /// <summary>收货人邮编</summary>
        public string Receive_Zip { set { fields["receive_zip"] = value; } }

        /// <summary>网关通知的地址</summary>
        public string Notify_Url { set { fields["notify_url"] = value; } }

        /// <summary>付款后返回的地址</summary>
        public string Return_Url { set { fields["return_url"] = value; } }

        /// <summary>签名：按字段名排序、值不为空的字段写成 name=value 以 &amp; 相连，接上安全校验码，取 UTF-8 的 MD5（小写十六进制）</summary>
        internal string Sign
        {
            get
            {
                List<string> pairs = new List<string>();
                foreach (KeyValuePair<string, string> f in fields)
                    if (!string.IsNullOrEmpty(f.Value)) pairs.Add(f.Key + "=" + f.Value);
                byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(string.Join("&", pairs.ToArray()) + securityCode));
                StringBuilder sb = new StringBuilder(32);
                foreach (byte b in hash) sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        /// <summary>请求的查询串：各字段（值经 UTF-8 URL 编码），再加 sign 与 sign_type</summary>
        internal string QueryString
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> f in fields)
                    if (!string.IsNullOrEmpty(f.Value)) sb.Append(f.Key + "=" + System.Web.HttpUtility.UrlEncode(f.Value, Encoding.UTF8) + "&");
                return sb.Append("sign=" + Sign + "&sign_type=" + signType).ToString();
            }
        }
    }
}
