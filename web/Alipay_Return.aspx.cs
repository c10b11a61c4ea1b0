/// <summary>
/// Handles the browser's return from Alipay after payment. It reads the partner ID, key, product ID
/// and order ID that StandardPay put in session, and asks Alipay's notify_verify service whether
/// the query string's notify_id is genuine. It then rebuilds an MD5 signature from the sorted query
/// parameters plus the key. The order's YX_OrderStart is set to 2 only when the computed signature
/// equals the sign parameter and the verify call returned exactly "true". In both outcomes the user
/// is sent a message that points to the payment status page with the order and product IDs.
/// </summary>
public class Alipay_Return : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {

    protected System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// Encodes s with the named charset, hashes it, and returns the 16-byte digest as 32 lowercase
    /// hex characters. Each byte is left-padded to two digits, so 0x0a becomes "0a" rather than
    /// "a"; the string comparison with the incoming sign depends on this.
    /// </summary>
    public static string GetMD5(string s, string _input_charset) {
        System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] t = md5.ComputeHash(System.Text.Encoding.GetEncoding(_input_charset).GetBytes(s));
        System.Text.StringBuilder sb = new System.Text.StringBuilder(32);
        for (int i = 0; (i < t.Length); i = (i + 1)) {
            sb.Append(t[i].ToString("x").PadLeft(2, '0'));
        }
        return sb.ToString();
    }
    
    /// <summary>
    /// Sorts the array in place by ordinal (char code) comparison and returns that same array. Each
    /// pass moves the smallest remaining key down to index i, and the loop stops early after a pass
    /// with no swap. For example, {"total_fee","body","sign"} becomes {"body","sign","total_fee"}.
    /// </summary>
    public static string[] BubbleSort(string[] r) {
        for (int i = 0; (i < r.Length); i = (i + 1)) {
            int j;
            string temp;
            bool flag = false;
            for (j = (r.Length - 2); (j >= i); j = (j - 1)) {
                if ((string.CompareOrdinal(r[(j + 1)], r[j]) < 0)) {
                    temp = r[(j + 1)];
                    r[(j + 1)] = r[j];
                    r[j] = temp;
                    flag = true;
                }
            }
            if ((flag == false)) {
                break;
            }
        }
        return r;
    }
    
    /// <summary>
    /// Sends a GET request and returns the body read with the system default encoding. Any
    /// exception, including a timeout after `timeout` milliseconds or an HTTP error status, comes
    /// back as an error-prefixed message instead of being thrown. A caller that compares the result
    /// with "true" therefore treats such failures as not verified.
    /// </summary>
    public string Get_Http(string a_strUrl, int timeout) {
        string strResult;
        try {
            System.Net.HttpWebRequest myReq = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(a_strUrl);
            myReq.Timeout = timeout;
            System.Net.HttpWebResponse HttpWResp = (System.Net.HttpWebResponse)myReq.GetResponse();
            System.IO.Stream myStream = HttpWResp.GetResponseStream();
            System.IO.StreamReader sr = new System.IO.StreamReader(myStream, System.Text.Encoding.Default);
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            // Peek returns -1 at end of stream. ReadLine drops line breaks, so a multi-line body
            // is joined into one string.
            while ((-1 != sr.Peek())) {
                strBuilder.Append(sr.ReadLine());
            }
            strResult = strBuilder.ToString();
            HttpWResp.Close();
        }
        catch (System.Exception exp) {
            strResult = ("错误：" + exp.Message);
        }
        return strResult;
    }
    
    protected void Page_Load(object sender, System.EventArgs e) {
        string Alipay_Notify_Url = "http://notify.alipay.com/trade/notify_query.do?";
        string sPartner = System.Convert.ToString(this.Session["zf_partner"]);
        string _input_charset = "utf-8";
        string Security_Code = System.Convert.ToString(this.Session["zf_key"]);
        // Convert.ToInt32 turns a missing session value into 0.
        int pro_id = System.Convert.ToInt32(this.Session["zf_pro_id"]);
        int orderID = System.Convert.ToInt32(this.Session["zf_orderid"]);
        // Convert.ToString returns "" for a missing session value, so an expired session or a
        // skipped StandardPay lands here. Response.End stops the page before any verification.
        if (((sPartner == "") 
                    || (Security_Code == ""))) {
            ChangeHope.ChangeHope_fc.Show_Msg("操作超时!", "VipUser/Managevip_index.aspx");
            this.Response.End();
        }
        Alipay_Notify_Url = (Alipay_Notify_Url + ("notify_id=" 
                        + (this.Request.QueryString["notify_id"] + ("&service=notify_verify&partner=" + sPartner))));
        // 120000 milliseconds gives the verify call a two-minute timeout.
        string Alipay_verify_result = this.Get_Http(Alipay_Notify_Url, 120000);
        System.Collections.Specialized.NameValueCollection coll = this.Request.QueryString;
        string[] requestarr = coll.AllKeys;
        string[] Sortedstr = BubbleSort(requestarr);
        System.Text.StringBuilder prestr = new System.Text.StringBuilder();
        int i;
        // Builds the string to sign from key=value pairs in sorted key order, joined by "&". Empty
        // values and the sign and sign_type keys are left out. For example, a=1, b=2, sign=x gives
        // "a=1&b=2".
        for (i = 0; (i < Sortedstr.Length); i = (i + 1)) {
            if (((this.Request.QueryString[Sortedstr[i]] != "") 
                        && ((Sortedstr[i] != "sign") 
                        && (Sortedstr[i] != "sign_type")))) {
                if ((i == (Sortedstr.Length - 1))) {
                    prestr.Append((Sortedstr[i] + ("=" + this.Request.QueryString[Sortedstr[i]])));
                }
                else {
                    prestr.Append((Sortedstr[i] 
                                    + ("=" 
                                    + (this.Request.QueryString[Sortedstr[i]] + "&"))));
                }
            }
        }
        // The key goes straight after the last pair with no separator, e.g. "a=1&b=2" followed by
        // the key, and this whole string is hashed.
        prestr.Append(Security_Code);
        string mysign = GetMD5(prestr.ToString(), _input_charset);
        string sign = this.Request.QueryString["sign"];
        if (((mysign == sign) 
                    && (Alipay_verify_result == "true"))) {
            ChangeHope.YX_sql my = new ChangeHope.YX_sql();
            // The order ID comes from session, not from the query string, so the update touches
            // the order StandardPay started.
            my.Executesql(("update YX_OrderForm set YX_OrderStart=2 where yx_id=" 
                            + (orderID + "")));
            string title = "支付成功";
            ChangeHope.ChangeHope_fc.Show_Msg(title, ("vipuser/Pay_state_info.aspx?YX_ID=" 
                            + (orderID 
                            + ("&YX_proID=" + (pro_id + "")))));
            this.Response.End();
        }
        else {
            // Unlike the success branch, this path does not call Response.End after the message.
            string title = "支付出现异常,请检测字付串";
            ChangeHope.ChangeHope_fc.Show_Msg(title, ("vipuser/Pay_state_info.aspx?YX_ID=" 
                            + (orderID 
                            + ("&YX_proID=" + (pro_id + "")))));
        }
    }
}
