/// <summary>
/// Runs the two steps of checkout against the cart `DataTable` kept in session under "myCartTable".
/// With flag "Add" it reads the buyer's details, payment and shipping choices from the request. It
/// totals the cart and prices shipping by weight from YX_Matches, stores the joined fields in
/// session "TempArr" and renders the "OrderOk" template. With flag "SaveOrder" it writes one
/// YX_Shoping row per cart line and one YX_OrderForm row from "TempArr", all keyed by a timestamp
/// order ID, then adjusts product sales and stock counts, clears the cart and redirects.
/// "SaveOrder" depends on an earlier "Add" in the same session, and every database helper opens and
/// closes the shared `exsql` connection itself.
/// </summary>
public class OrderOk : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {

    /// <summary>
    /// d1 to d6 hold the request fields shr, Post, Email, Tel, addr and BZ. d7 is the rounded cart
    /// subtotal, d8 the payment choice and d9 the shipping label with its price. d10 is the cart
    /// weight, d11 the subtotal plus shipping, and d13 the shipping method ID.
    /// </summary>
    public string d1;

    public string d2;

    public string d3;

    public string d4;

    public string d5;

    public string d6;

    public string d7;

    public string d8;

    public string d9;

    public string d10;

    public string d11;

    public string d12;

    public string id;

    public string d13;

    /// <summary>
    /// Read from the current request when the page object is constructed, before `Page_Load` runs.
    /// </summary>
    private string order = System.Web.HttpContext.Current.Request["order"];
    
    /// <summary>
    /// Shared by `weight`, `ps`, `ps2`, `dtable` and `AddOrder`. `dtable` uses its connection
    /// without opening it, so it relies on the caller having opened it.
    /// </summary>
    private ChangeHope.YX_sql exsql = new ChangeHope.YX_sql();
    
    protected void Page_Load(object sender, System.EventArgs e) {
        // Any other flag value, or none, writes nothing to the response from this method.
        if ((this.Request["flag"] == "SaveOrder")) {
            this.AddOrder();
        }
        else {
            if ((this.Request["flag"] == "Add")) {
                // Payment is read from the posted form, but shipping is read from the combined
                // request collection. `Response.End` stops the page when either is missing.
                if ((this.Request.Form["1_rid"] == null)) {
                    ChangeHope.ChangeHope_fc.Show_Msg("请选择支付方式！");
                    this.Response.End();
                }
                if ((this.Request["2_rid"] == null)) {
                    ChangeHope.ChangeHope_fc.Show_Msg("请选择货运方式！");
                    this.Response.End();
                }
                // Unlike the two checks above, this one is not followed by `Response.End`.
                if ((this.Session["myCartTable"] == null)) {
                    ChangeHope.ChangeHope_fc.Show_Msg("请选择商品", "Default.aspx");
                }
                this.d1 = this.Request["shr"];
                this.d2 = this.Request["Post"];
                this.d3 = this.Request["Email"];
                this.d4 = this.Request["Tel"];
                this.d5 = this.Request["addr"];
                this.d6 = this.Request["BZ"];
                this.d7 = this.sumprice();
                this.d8 = this.Request.Form["1_rid"];
                // `ps` returns display text such as "type(20元)", while the grand total below calls
                // `ps2` for the same price as a number.
                this.d9 = this.ps(System.Convert.ToInt16(this.Request.Form["2_rid"]), this.weight((System.Data.DataTable)this.Session["myCartTable"]));
                this.d13 = this.Request.Form["2_rid"];
                double totalMoney = (System.Convert.ToDouble(this.d7) 
                            + this.ps2(System.Convert.ToInt16(this.d13), this.weight((System.Data.DataTable)this.Session["myCartTable"])));
                this.d11 = totalMoney.ToString();
                this.d10 = this.weight((System.Data.DataTable)this.Session["myCartTable"]).ToString();
                // Joined in the order d1..d9, d10, d13, d11. `AddOrder` reads the stored array by
                // position, so if `ret_Power` splits on the pipe, index 9 is the weight, 10 the
                // shipping ID and 11 the grand total.
                string power = (this.d1 + "|" + this.d2 + "|" + this.d3 + "|" + this.d4 + "|" + this.d5 + "|" + this.d6 + "|" + this.d7 + "|" + this.d8 + "|" + this.d9 + "|" + this.d10 + "|" + this.d13 + "|" + this.d11);
                string[] chct = ChangeHope.ChangeHope_fc.ret_Power(power);
                this.Session["TempArr"] = chct;
                string MobStr = "";
                string product_list = "";
                ChangeHope.ChangeHope_CMS cms = new ChangeHope.ChangeHope_CMS();
                RALTAFEN.Pages.ArticleCMS acms = new RALTAFEN.Pages.ArticleCMS();
                System.Text.StringBuilder stb = new System.Text.StringBuilder();
                // Loads the "OrderOk" template for the current template ID. These first two tag
                // passes run outside the try block, so their exceptions are not caught here.
                MobStr = cms.GetMob("OrderOk", cms.TemplateID());
                MobStr = acms.GetUserTag(MobStr);
                MobStr = acms.ReplaceHtmlTag(MobStr);
                try {
                    MobStr = cms.GetUserTag(MobStr);
                    MobStr = cms.ReplaceHtmlTag(MobStr);
                    MobStr = cms.GetStaticTag(MobStr);
                    stb.Append(MobStr);
                    // Buyer-entered fields are HTML-encoded before insertion, while the computed
                    // price, shipping label, weight and total go in as they are.
                    stb.Replace("{$Hope_Pro_Shr$}", System.Web.HttpUtility.HtmlEncode(this.d1));
                    stb.Replace("{$Hope_Pro_Post$}", System.Web.HttpUtility.HtmlEncode(this.d2));
                    stb.Replace("{$Hope_Pro_Email$}", System.Web.HttpUtility.HtmlEncode(this.d3));
                    stb.Replace("{$Hope_Pro_Tel$}", System.Web.HttpUtility.HtmlEncode(this.d4));
                    stb.Replace("{$Hope_Pro_Addr$}", System.Web.HttpUtility.HtmlEncode(this.d5));
                    stb.Replace("{$Hope_Pro_BZ$}", System.Web.HttpUtility.HtmlEncode(this.d6));
                    stb.Replace("{$Hope_ProSumPrice$}", this.d7);
                    stb.Replace("{$Hope_ProFKFS$}", System.Web.HttpUtility.HtmlEncode(this.d8));
                    stb.Replace("{$Hope_ProPSFS$}", this.d9);
                    stb.Replace("{$Hope_ProWeight$}", this.d10);
                    stb.Replace("{$Hope_ProSumMonye$}", this.d11);
                    product_list = this.HtmlBind(this.ViewShoppingCart());
                    stb.Replace("{$Hope_ShopeCart$}", product_list);
                }
                catch (System.Exception eee) {
                    // On failure the message is written, and the page still outputs the template
                    // with whatever replacements had been made before the exception.
                    this.Response.Write(eee.Message);
                }
                // Done outside the try, so the skin placeholder is filled even when the block
                // above failed.
                stb.Replace("{$Hope_Skin$}", cms.SitSkinName());
                this.Response.Write(stb.ToString());
            }
        }
    }
    
    /// <summary>
    /// Returns the session cart. Without one it returns a new table with no columns or rows, for
    /// which `HtmlBind` produces an empty string.
    /// </summary>
    public System.Data.DataTable ViewShoppingCart() {
        System.Data.DataTable tables = new System.Data.DataTable("nowCartTable");
        if ((this.Session["myCartTable"] != null)) {
            tables = (System.Data.DataTable)this.Session["myCartTable"];
        }
        return tables;
    }
    
    /// <summary>
    /// Sums YX_ProWeight over the product IDs in the cart. Each distinct product is counted once
    /// through the IN list, whatever its YX_OrderProNum.
    /// </summary>
    private double weight(System.Data.DataTable newTable) {
        double sum1 = 0;
        if ((newTable != null)) {
            int countRow = newTable.Rows.Count;
            int n = 0;
            string strCMD = "";
            string my_sql = "";
            for (; (n < countRow); n = (n + 1)) {
                System.Data.DataRow dr = newTable.Rows[n];
                // Builds a list such as "3,7," with one trailing comma, which the next two lines
                // cut off to give "3,7".
                strCMD = (strCMD + (dr["YX_ProID"].ToString() + ","));
            }
            int zzf = (strCMD.Length - 1);
            string aa = strCMD.Substring(0, zzf);
            if ((aa == ",")) {
                aa = aa.Substring(0, zzf);
            }
            this.exsql.Open();
            my_sql = ("select sum(YX_ProWeight) from YX_Product where YX_ID in (" + aa + ") ");
            // The SQL SUM is returned through `YX_Execint` and converted to double.
            sum1 = System.Convert.ToDouble(this.exsql.YX_Execint(my_sql));
            this.exsql.Close();
        }
        return sum1;
    }
    
    /// <summary>
    /// Prices shipping method `typeclass` for the given weight and returns "type(price元)", or ""
    /// when no YX_Matches row has that ID.
    /// </summary>
    private string ps(int typeclass, double weight) {
        string ret = "";
        double t_weight = 0;
        double money = 0;
        this.exsql.Open();
        string mySql = ("select * from YX_Matches where YX_ID=" 
                        + typeclass);
        System.Data.SqlClient.SqlDataAdapter sqldr = new System.Data.SqlClient.SqlDataAdapter(mySql, this.exsql.con);
        System.Data.DataSet dataset = new System.Data.DataSet();
        sqldr.Fill(dataset, "Tab2");
        System.Data.DataTable mytable = dataset.Tables["Tab2"];
        if ((mytable.Rows.Count > 0)) {
            System.Data.DataRow dr = mytable.Rows[0];
            t_weight = System.Convert.ToDouble(dr["YX_QdWeight"]);
            // Below the start weight YX_QdWeight, the flat start price applies. At or above it,
            // each extra unit costs YX_XFDW. For example, with start weight 1, start price 10,
            // rate 5 and weight 3, the price is 10 + 5 × 2 = 20. Weight exactly 1 takes the else
            // branch with no extra, which still gives 10.
            if (((weight - t_weight) 
                        < 0)) {
                ret = (dr["YX_DowryType"].ToString() + "(" + dr["YX_Qdprice"].ToString() + "元)");
            }
            else {
                double xf = (weight - t_weight);
                double xfprice = (System.Convert.ToDouble(dr["YX_XFDW"]) * xf);
                money = (xfprice + System.Convert.ToDouble(dr["YX_Qdprice"]));
                ret = (dr["YX_DowryType"].ToString() + "(" + money + "元)");
            }
        }
        this.exsql.Close();
        return ret;
    }
    
    /// <summary>
    /// Same tariff as `ps`, read through a data reader, but it returns only the number. It returns
    /// 0 when the method ID has no row.
    /// </summary>
    private double ps2(int typeclass, double weight) {
        double t_weight = 0;
        double money = 0;
        double money2 = 0;
        this.exsql.Open();
        string mySql = ("select * from YX_Matches where YX_ID=" 
                        + typeclass);
        System.Data.SqlClient.SqlDataReader sqldr = this.exsql.Re_dr(mySql);
        if (sqldr.Read()) {
            t_weight = System.Convert.ToDouble(sqldr["YX_QdWeight"]);
            if (((weight - t_weight) 
                        < 0)) {
                money2 = System.Convert.ToDouble(sqldr["YX_Qdprice"]);
            }
            else {
                double xf = (weight - t_weight);
                double xfprice = (System.Convert.ToDouble(sqldr["YX_XFDW"]) * xf);
                money2 = (xfprice + System.Convert.ToDouble(sqldr["YX_Qdprice"]));
            }
        }
        // The reader is closed before the connection so the connection can be closed afterwards.
        sqldr.Close();
        sqldr.Dispose();
        this.exsql.Close();
        return money2;
    }
    
    /// <summary>
    /// Renders each cart row as a table row. The first column is read by position, and YX_ProName,
    /// YX_Price, ZK, YX_ShopPrice, YX_OrderProNum and TotalPrice by name, so a cart table lacking
    /// any of these throws.
    /// </summary>
    public string HtmlBind(System.Data.DataTable dt) {
        System.Text.StringBuilder MyHTML = new System.Text.StringBuilder();
        string BindValues = "";
        int i = 0;
        foreach (System.Data.DataRow dr in dt.Rows) {
            BindValues = (BindValues + "<tr height=25px>\n");
            BindValues = (BindValues + "<td style=\"background-color:#EBE9ED;\">" 
                            + dr[0].ToString() + "</td><td style=\"background-color:#EBE9ED;\">" 
                            + dr["YX_ProName"].ToString() + "</td><td style=\"background-color:#EBE9ED;\">" 
                            + dr["YX_Price"].ToString() + "</td><td style=\"background-color:#EBE9ED;\">" 
                            + dr["ZK"].ToString() + "</td><td style=\"background-color:#EBE9ED;\">" 
                            + dr["YX_ShopPrice"].ToString() + "</td><td style=\"background-color:#EBE9ED;\">\n");
            BindValues = (BindValues + dr["YX_OrderProNum"].ToString() + "\n");
            BindValues = (BindValues + "</td><td style=\"background-color:#EBE9ED;\">" 
                            + dr["TotalPrice"].ToString() + "</td></tr>\n");
            i = (i + 1);
        }
        MyHTML.Append(BindValues);
        return MyHTML.ToString();
    }
    
    /// <summary>
    /// Adds TotalPrice over all cart rows and rounds to one decimal. It returns an empty string
    /// when the cart is missing or has no rows.
    /// </summary>
    public string sumprice() {
        string result = "";
        if ((this.Session["myCartTable"] != null)) {
            int i;
            double sum = 0;
            System.Data.DataTable dataTable1 = new System.Data.DataTable("nowCartTable3");
            dataTable1 = (System.Data.DataTable)this.Session["myCartTable"];
            if ((dataTable1.Rows.Count > 0)) {
                for (i = 0; (i <= (dataTable1.Rows.Count - 1)); i = (i + 1)) {
                    sum = (sum + System.Convert.ToDouble(dataTable1.Rows[i]["TotalPrice"]));
                }
                result = this.C1Round(sum, 1).ToString();
            }
        }
        return result;
    }
    
    /// <summary>
    /// Rounds half upward by scaling, adding 0.5 and flooring. With value 12.345 and digit 1:
    /// 123.45 + 0.5 = 123.95, the floor is 123, giving 12.3. With -1.25: -12.5 + 0.5 = -12, giving
    /// -1.2.
    /// </summary>
    public double C1Round(double value, int digit) {
        double zsl = System.Math.Pow(10, digit);
        double rr = (value * zsl);
        rr = (rr + 0.5);
        return (System.Math.Floor(rr) / zsl);
    }
    
    private void AddOrder() {
        string userID = "";
        // Orders from sessions without "username" are stored under a fixed fallback user string.
        if ((this.Session["username"] != null)) {
            userID = this.Session["username"].ToString();
        }
        else {
            userID = "游客";
        }
        this.exsql.Open();
        // A millisecond timestamp serves as the order ID. It links the YX_Shoping lines, the
        // YX_OrderForm row and the redirect query to one another.
        string dateTime = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
        string mySql = " insert into YX_Shoping (YX_OrderID,YX_User,YX_ProBianMa,YX_ProName,YX_ProID,YX_OrderProNum,YX_Price,YX_ShopPrice,YX_OrderAddtime) values (@YX_OrderID,@YX_User,@YX_ProBianMa,@YX_ProName,@YX_ProID,@YX_OrderProNum,@YX_Price,@YX_ShopPrice,@YX_OrderAddtime)";
        System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand(mySql, this.exsql.con);
        System.Data.DataTable newTable = (System.Data.DataTable)this.Session["myCartTable"];
        try {
            // `Response.End` raises `ThreadAbortException`, which the first catch below turns into
            // a plain return.
            if (((this.Session["myCartTable"] == null) 
                        || (this.Session["myCartTable"].ToString() == ""))) {
                this.exsql.Close();
                ChangeHope.ChangeHope_fc.Show_Msg("请选择商品", "Default.aspx");
                this.Response.End();
            }
            else {
                int countRow = newTable.Rows.Count;
                int i = 0;
                for (; (i < countRow); i = (i + 1)) {
                    System.Data.DataRow dr = newTable.Rows[i];
                    // Loads the product row for the cart line. `dtable` throws when the product ID
                    // has no row, and the general catch then writes the message and closes the
                    // connection.
                    System.Data.DataRow drs = this.dtable(System.Convert.ToInt16(dr["YX_ProID"]));
                    // The same command is reused for every cart line, so its parameters are
                    // cleared and rebuilt on each pass.
                    myCommand.Parameters.Clear();
                    myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_OrderID", System.Data.SqlDbType.VarChar, 50));
                    myCommand.Parameters["@YX_OrderID"].Value = dateTime;
                    myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_User", System.Data.SqlDbType.VarChar, 50));
                    myCommand.Parameters["@YX_User"].Value = userID;
                    myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_ProBianMa", System.Data.SqlDbType.VarChar, 50));
                    // Code and name come from the product table, while quantity and both prices
                    // come from the cart row.
                    myCommand.Parameters["@YX_ProBianMa"].Value = drs["YX_BMa"].ToString();
                    myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_ProName", System.Data.SqlDbType.VarChar, 50));
                    myCommand.Parameters["@YX_ProName"].Value = drs["YX_ProductName"].ToString();
                    myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_ProID", System.Data.SqlDbType.SmallInt));
                    myCommand.Parameters["@YX_ProID"].Value = System.Convert.ToInt16(drs["YX_ID"]);
                    myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_OrderProNum", System.Data.SqlDbType.SmallInt));
                    myCommand.Parameters["@YX_OrderProNum"].Value = System.Convert.ToInt16(dr["YX_OrderProNum"]);
                    myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_Price", System.Data.SqlDbType.Float));
                    myCommand.Parameters["@YX_Price"].Value = System.Convert.ToDouble(dr["YX_Price"]);
                    myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_ShopPrice", System.Data.SqlDbType.Float));
                    myCommand.Parameters["@YX_ShopPrice"].Value = System.Convert.ToDouble(dr["YX_ShopPrice"]);
                    myCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_OrderAddtime", System.Data.SqlDbType.DateTime));
                    myCommand.Parameters["@YX_OrderAddtime"].Value = System.DateTime.Now;
                    myCommand.ExecuteNonQuery();
                }
            }
        }
        catch (System.Threading.ThreadAbortException) {
            return;
        }
        catch (System.Exception eee) {
            this.Response.Write(eee.Message);
            this.exsql.Close();
            return;
        }
        // "TempArr" exists only after the "Add" step ran in this session, and it supplies the
        // buyer and shipping fields below.
        if ((this.Session["TempArr"] != null)) {
            try {
                string[] chh = (string[])this.Session["TempArr"];
                mySql = "insert into YX_OrderForm (YX_OrderFormID,YX_OrderUser,YX_SumPrice,YX_OrderDate,YX_RGoodsUser,YX_RGoodsEmail,YX_RGoodsTel,YX_RGoodsAddr,YX_RGoodsCode,YX_RGoodsFY,YX_DGoodsType,YX_DGoodsPrice,YX_PaymentType,YX_PaymentPrice,YX_Ok) values ";
                mySql = (mySql + " (@YX_OrderFormID,@YX_OrderUser,@YX_SumPrice,@YX_OrderDate,@YX_RGoodsUser,@YX_RGoodsEmail,@YX_RGoodsTel,@YX_RGoodsAddr,@YX_RGoodsCode,@YX_RGoodsFY,@YX_DGoodsType,@YX_DGoodsPrice,@YX_PaymentType,@YX_PaymentPrice,1)");
                System.Data.SqlClient.SqlCommand myCommand2 = new System.Data.SqlClient.SqlCommand(mySql, this.exsql.con);
                myCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_OrderFormID", System.Data.SqlDbType.VarChar, 50));
                myCommand2.Parameters["@YX_OrderFormID"].Value = dateTime;
                myCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_OrderUser", System.Data.SqlDbType.VarChar, 50));
                myCommand2.Parameters["@YX_OrderUser"].Value = userID;
                myCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_SumPrice", System.Data.SqlDbType.VarChar, 50));
                myCommand2.Parameters["@YX_SumPrice"].Value = chh[11];
                myCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_OrderDate", System.Data.SqlDbType.DateTime));
                myCommand2.Parameters["@YX_OrderDate"].Value = System.DateTime.Now;
                myCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_RGoodsUser", System.Data.SqlDbType.VarChar, 50));
                myCommand2.Parameters["@YX_RGoodsUser"].Value = chh[0];
                myCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_RGoodsEmail", System.Data.SqlDbType.VarChar, 50));
                myCommand2.Parameters["@YX_RGoodsEmail"].Value = chh[2];
                myCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_RGoodsTel", System.Data.SqlDbType.VarChar, 50));
                myCommand2.Parameters["@YX_RGoodsTel"].Value = chh[3];
                myCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_RGoodsAddr", System.Data.SqlDbType.VarChar, 50));
                myCommand2.Parameters["@YX_RGoodsAddr"].Value = chh[4];
                myCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_RGoodsCode", System.Data.SqlDbType.VarChar, 50));
                myCommand2.Parameters["@YX_RGoodsCode"].Value = chh[1];
                myCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_RGoodsFY", System.Data.SqlDbType.VarChar, 50));
                myCommand2.Parameters["@YX_RGoodsFY"].Value = chh[5];
                myCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_DGoodsType", System.Data.SqlDbType.VarChar, 50));
                myCommand2.Parameters["@YX_DGoodsType"].Value = chh[10];
                myCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_DGoodsPrice", System.Data.SqlDbType.Float));
                // `ps2` closes the shared connection when it returns, which is why the connection
                // is opened again before this command executes.
                myCommand2.Parameters["@YX_DGoodsPrice"].Value = this.ps2(System.Convert.ToInt16(chh[10]), System.Convert.ToDouble(chh[9]));
                this.exsql.Open();
                myCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_PaymentType", System.Data.SqlDbType.VarChar, 50));
                myCommand2.Parameters["@YX_PaymentType"].Value = chh[7];
                myCommand2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_PaymentPrice", System.Data.SqlDbType.Float));
                // The payment fee is always stored as 0, and YX_Ok is fixed to 1 in the SQL text.
                myCommand2.Parameters["@YX_PaymentPrice"].Value = 0;
                myCommand2.ExecuteNonQuery();
                string mySql2 = "";
                // Reads back the lines just inserted for this order ID so stock can be adjusted
                // per product.
                mySql = "select YX_User,YX_ProID,YX_OrderProNum from YX_Shoping where YX_OrderID=@YX_OrderID";
                System.Data.SqlClient.SqlCommand myCommand3 = new System.Data.SqlClient.SqlCommand(mySql, this.exsql.con);
                myCommand3.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_OrderID", System.Data.SqlDbType.VarChar, 50));
                myCommand3.Parameters["@YX_OrderID"].Value = dateTime;
                System.Data.SqlClient.SqlDataAdapter sqldr = new System.Data.SqlClient.SqlDataAdapter(myCommand3);
                System.Data.DataSet dataset = new System.Data.DataSet();
                sqldr.Fill(dataset, "tb2");
                System.Data.DataTable mytable = dataset.Tables["tb2"];
                int i;
                for (i = 0; (i < mytable.Rows.Count); i = (i + 1)) {
                    System.Data.DataRow dr2 = mytable.Rows[i];
                    // Raises the sold count YX_XSNum and lowers the stock YX_KcNum by the ordered
                    // quantity. For example, a line with quantity 2 adds 2 to one and subtracts 2
                    // from the other.
                    mySql2 = ("update  YX_Product set YX_XSNum=YX_XSNum+" 
                                + System.Convert.ToInt16(dr2["YX_OrderProNum"]) 
                                + ",YX_KcNum=YX_KcNum-" 
                                + System.Convert.ToInt16(dr2["YX_OrderProNum"]) 
                                + " where YX_ID=" + dr2["YX_ProID"]);
                    System.Data.SqlClient.SqlCommand myCommand4 = new System.Data.SqlClient.SqlCommand(mySql2, this.exsql.con);
                    myCommand4.ExecuteNonQuery();
                }
                // Clearing the cart means a repeated "SaveOrder" in this session stops at the
                // empty-cart check before inserting anything.
                this.Session["myCartTable"] = null;
                // Passes the order ID, the grand total (as both SumPri and Tal), the payment
                // choice and the shipping method ID.
                this.Response.Redirect(("OkOrderSave.aspx?order=" 
                                + dateTime 
                                + "&SumPri=" 
                                + chh[11] 
                                + "&Alipay=" 
                                + chh[7] 
                                + "&Tal=" 
                                + chh[11] 
                                + "&Post=" 
                                + chh[10]));
                this.Response.End();
            }
            catch (System.Exception eee) {
                this.Response.Write(eee.Message);
            }
            finally {
                // Closes the connection on every exit from the try, including the redirect.
                this.exsql.Close();
            }
        }
        else {
            this.exsql.Close();
            // Reached when "SaveOrder" arrives without a prior "Add" in this session. The cart
            // lines inserted above remain in YX_Shoping.
            ChangeHope.ChangeHope_fc.Show_Msg("请从新购买，谢谢！", "default.aspx");
        }
    }
    
    /// <summary>
    /// Fills a table with the product whose YX_ID matches and returns its first row. With no match,
    /// `Rows[0]` throws.
    /// </summary>
    public System.Data.DataRow dtable(int YX_ID) {
        System.Data.SqlClient.SqlDataAdapter dr = new System.Data.SqlClient.SqlDataAdapter(("select * from YX_Product where YX_ID=" 
                        + YX_ID), this.exsql.con);
        System.Data.DataSet dataset = new System.Data.DataSet();
        dr.Fill(dataset, "temp2");
        return dataset.Tables["temp2"].Rows[0];
    }
}
