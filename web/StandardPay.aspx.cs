/// <summary>
/// Builds and submits an Alipay standard trade for one order. It reads the order row by yx_id and
/// treats the order as the visitor's when it matches the session user name or the member cookie's
/// CH_userid. It then loads the Alipay partner ID, key and email from YX_Onlinepayment for the
/// order's yx_userid. Order values fill the trade's subject, total, logistics and receiver fields,
/// and the notify and return URLs point at the site's Alipay pages. The partner, key, product ID
/// and order ID go into session before the trade is created, because Alipay_Return reads them from
/// there.
/// </summary>
public class StandardPay : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {

    protected System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// This one wrapper is opened and closed twice in Page_Load: once for the order query and once
    /// for the payment-account query.
    /// </summary>
    private ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();
    
    protected void Page_Load(object sender, System.EventArgs e) {
        string email = "";
        string pid = "";
        string key = "";
        // If Open fails, the message is written to the response and execution continues.
        try {
            this.Exsql.Open();
        }
        catch (System.Exception ee) {
            this.Response.Write("数据库连接失败！" + ee.Message);
        }
        int orderID = 0;
        // yx_id and YX_proID are both read the same way. A non-numeric value makes Convert.ToInt32
        // throw FormatException.
        if (((this.Request["yx_id"] != null) 
                    && (this.Request["yx_id"] != ""))) {
            orderID = System.Convert.ToInt32(this.Request["yx_id"]);
        }
        else {
            ChangeHope.ChangeHope_fc.Show_Msg("参数错误");
        }
        int proID = 0;
        if (((this.Request["YX_proID"] != null) 
                    && (this.Request["YX_proID"] != ""))) {
            proID = System.Convert.ToInt32(this.Request["YX_proID"]);
        }
        else {
            ChangeHope.ChangeHope_fc.Show_Msg("参数错误");
        }
        int userID = 0;
        bool mine = false;
        // Visitors without a session user name are compared under a fixed guest label.
        string buyer = ((this.Session["username"] != null) ? this.Session["username"].ToString() : "游客");
        System.Web.HttpCookie member = this.Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()];
        string _subject = "不详";
        // This decimal is 1 with scale 2, i.e. 0.01. It remains the total when no order row is
        // read.
        decimal _total_fee = new decimal(1, 0, 0, false, 2);
        int _logistics_fee_int = 1;
        string _logistics_payment = "EMS";
        decimal _price = new decimal(0);
        string _transport_type = "BUYER_PAY";
        decimal _discount = new decimal(0);
        string receive_name = "";
        string receive_tel = "";
        string receive_mobile = "";
        string receive_addr = "";
        string receive_zip = "";
        string orderSql = "select * from yx_orderform where yx_id=" + orderID;
        System.Data.SqlClient.SqlDataReader dr = this.Exsql.Re_dr(orderSql);
        if (dr.Read()) {
            // The order counts as the visitor's when yx_orderuser equals the session user name, or
            // when the member cookie exists and its CH_userid equals yx_reuserid.
            mine = ((dr["yx_orderuser"].ToString() == buyer) 
                        || ((member != null) && (dr["yx_reuserid"].ToString() == member.Values["CH_userid"])));
            _subject = (dr["yx_proname"].ToString() + dr["yx_orderformid"].ToString());
            _total_fee = System.Convert.ToDecimal(dr["yx_sumprice"]);
            _logistics_fee_int = System.Convert.ToInt32(dr["yx_sumcount"]);
            // yx_dgoodstype 2 selects "EMS", and any other value selects "POST".
            if ((System.Convert.ToInt32(dr["yx_dgoodstype"]) == 2)) {
                _logistics_payment = "EMS";
            }
            else {
                _logistics_payment = "POST";
            }
            _price = System.Convert.ToDecimal(dr["yx_dgoodsprice"]);
            // A zero yx_dgoodsprice sets SELLER_PAY; any other price sets BUYER_PAY. For example,
            // 0.00 gives SELLER_PAY and 10.00 gives BUYER_PAY.
            if ((_price == new decimal(0))) {
                _transport_type = "SELLER_PAY";
            }
            else {
                _transport_type = "BUYER_PAY";
            }
            receive_name = dr["yx_rgoodsuser"].ToString();
            receive_tel = dr["yx_rgoodstel"].ToString();
            receive_mobile = dr["yx_userpromoble"].ToString();
            receive_addr = dr["yx_rgoodsaddr"].ToString();
            receive_zip = dr["yx_rgoodscode"].ToString();
            userID = System.Convert.ToInt32(dr["yx_userid"]);
        }
        dr.Close();
        dr.Dispose();
        this.Exsql.Close();
        if ((mine == false)) {
            ChangeHope.ChangeHope_fc.Show_Msg("参数错误");
        }
        this.Exsql.Open();
        // The account is looked up by the order's yx_userid, not by the visitor. Columns are read
        // by position: 3 is the partner ID, 2 is the key and 6 is the email. With no row, all
        // three stay "".
        string sql = ("SELECT * FROM YX_Onlinepayment where yx_userid=" + userID + "");
        System.Data.SqlClient.SqlDataReader reader = null;
        System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(sql, this.Exsql.con);
        try {
            reader = cmd.ExecuteReader();
            if (reader.Read()) {
                pid = reader[3].ToString();
                key = reader[2].ToString();
                email = reader[6].ToString();
            }
        }
        catch (System.Exception eee) {
            this.Response.Write("查询用户支付宝信息时出错！" + eee.Message);
        }
        if ((reader != null)) {
            reader.Close();
        }
        this.Exsql.Close();
        CommonAliPay.AliPay alipay = new CommonAliPay.AliPay();
        string Security_Code = key;
        string sPartner = pid;
        // The same email is passed for both email arguments, and a new GUID is generated on every
        // request.
        CommonAliPay.StandardGoods goods = new CommonAliPay.StandardGoods("trade_create_by_buyer", sPartner, Security_Code, "MD5", _subject, System.Guid.NewGuid().ToString(), _total_fee, _logistics_fee_int, email, email, _logistics_payment, _price, _transport_type, "1");
        goods.Discount = _discount;
        goods.Body = "该订单的所有产品的总价是包括（打折－邮购）等所有费用！";
        if ((receive_name != null)) {
            goods.Receive_Name = receive_name;
        }
        if ((receive_tel != null)) {
            goods.Receive_Phone = receive_tel;
        }
        if ((receive_mobile != null)) {
            goods.Receive_Mobile = receive_mobile;
        }
        if ((receive_addr != null)) {
            goods.Receive_Address = receive_addr;
        }
        if ((receive_zip != null)) {
            goods.Receive_Zip = receive_zip;
        }
        ChangeHope.ChangeHope_CMS cms = new ChangeHope.ChangeHope_CMS();
        // Both URLs are Hope_SitUrl with a page name appended. Alipay_Return.aspx is the page that
        // reads the session values set below.
        goods.Notify_Url = (cms.Hope_SitUrl + "Alipay_Notify.aspx");
        goods.Return_Url = (cms.Hope_SitUrl + "Alipay_Return.aspx");
        // These four session entries must be set before CreateStandardTrade hands the browser to
        // the gateway; otherwise Alipay_Return shows its timeout message.
        this.Session["zf_partner"] = sPartner;
        this.Session["zf_key"] = Security_Code;
        this.Session["zf_pro_id"] = proID;
        this.Session["zf_orderid"] = orderID;
        alipay.CreateStandardTrade("https://www.alipay.com/cooperate/gateway.do", goods, this);
    }
    
    /// <summary>
    /// Uses its own YX_sql instance and returns YX_WebUrl from the first row of YX_WebInfo. It
    /// returns "" when there is no row or the query fails, and writes any error to the response.
    /// </summary>
    private string WebHttpName() {
        string webUrl = "";
        ChangeHope.YX_sql my = new ChangeHope.YX_sql();
        try {
            my.Open();
        }
        catch (System.Exception ee) {
            this.Response.Write("数据库连接失败！" + ee.Message);
        }
        string strsql1 = "SELECT YX_WebUrl FROM YX_WebInfo";
        System.Data.SqlClient.SqlCommand myCommand1 = new System.Data.SqlClient.SqlCommand(strsql1, my.con);
        System.Data.SqlClient.SqlDataReader sqldr1 = null;
        try {
            sqldr1 = myCommand1.ExecuteReader();
            if (sqldr1.Read()) {
                webUrl = sqldr1[0].ToString();
            }
        }
        catch (System.Exception eee) {
            this.Response.Write("查询网站http名称时出错！" + eee.Message);
        }
        if ((sqldr1 != null)) {
            sqldr1.Close();
        }
        my.Close();
        return webUrl;
    }
}
