/*
 * Renders a product detail page as one HTML response built from a CMS template rather than from
 * page controls. When the request is not a postback, Page_Load first handles two optional actions,
 * adding the product to the signed-in user's collection or saving a question for the seller, and
 * each of these shows a message and ends the response. Otherwise it loads the product through
 * ChangHope_Product and builds HTML fragments into the page's fields: buying mode, recent trades,
 * shipping, location, condition, seller details, brand, attributes and questions. It then raises
 * the view count and replaces the template's {$...$} placeholders with those fragments before
 * writing the result and ending the response. The exsql connection is opened near the start and
 * used by most of the queries, while C1Round and defaultskin serve the price and stylesheet steps.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;
using ChangeHope;
using RALTAFEN.ProductPages;

public partial class ShowProduct : System.Web.UI.Page
{
    /// <summary>
    /// Read from the current request when the page object is constructed, so every later use of id
    /// sees the same YX_MID value that Page_Load reads again through Request.
    /// </summary>
    public string id = HttpContext.Current.Request["YX_MID"];
    private YX_sql exsql = new YX_sql();
    private StringBuilder sql = new StringBuilder();
    /// <summary>
    /// One cookie object shared by the recently-viewed steps in Page_Load; it is added to the
    /// response and changed afterwards through the same reference.
    /// </summary>
    private HttpCookie Cooki = new HttpCookie("showpro");
    public string proname1;
    public string probm;
    public string prodw;
    public string prowht;
    public string procon;
    public string YX_Bpic;
    public string YX_Spic;
    public string prospric;
    public string proxxcon;
    /// <summary>
    /// Plain-mail and express shipping fees, filled only when YXProyfdyf is not 1 and printed into
    /// stryfdyf.
    /// </summary>
    public double YX_Propy;
    public double YX_Prokd;
    public string prodzpric;
    public string Dzstr;
    public string comity;
    public string num;
    public string classname;
    public string Prokc;
    public int endnum;
    public int kcnum;
    public string strgmfs;
    public string stryfdyf;
    public string strgmfspic;
    public string strsf;
    public string strcs;
    public string strbx;
    /// <summary>
    /// Product category id; it stays 0 if the product load throws before it is assigned, and it is
    /// later concatenated into the category-name query.
    /// </summary>
    public int classid;
    public int YXProyb;
    public int YX_Progmfs;
    public int YX_Proyfdyf;
    public int yx_sf;
    public int yx_cs;
    public int YXviewnum;
    public int userid;
    public int YX_Probx;
    public int YX_Prohp;
    public int YX_cSendType;
    public string strpinpai;
    public string pinpai;
    public string strsx;
    public string strsxid;
    public string YX_sj;
    public int YX_Proyxq;
    /// <summary>
    /// Accumulates list items (start, end, warranty, invoice, payment) in the order Page_Load
    /// appends them, then fills {$yx_strxx$}.
    /// </summary>
    public string strxx;
    public string sysj;
    /// <summary>
    /// Sales summary HTML; its content differs between fixed-price products (sold and remaining
    /// stock) and auctions (starting price and bid step).
    /// </summary>
    public string xxqk;
    public string proskin;
    public int skinid;
    public int yx_zt;
    /// <summary>
    /// Payment notice HTML; a default notice is appended first and replaced entirely when the send
    /// type falls outside 1 to 3.
    /// </summary>
    public string yx_zffs;
    public int yx_num;
    /// <summary>
    /// Script call for the buy buttons; it stays null, and its placeholder is removed, when a
    /// fixed-price product has a nonzero yx_zt.
    /// </summary>
    public string Hope_gmfs;
    public string Hope_xxjl;

    /// <summary>
    /// Runs only when the request is not a postback, so everything below, including the final
    /// Response.Write, happens once per plain request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        ChangeHope_fc.Check_num(Request["YX_MID"]);
        if (!IsPostBack)
        {
             int UserID = 0;
             string UserName = "";
             // Without the login cookie, UserID stays 0 and UserName stays empty, which the
             // collection, message and seller-owner checks below rely on.
             if (Request.Cookies[ProductCMS.GetCookieName()] != null)
             {
                 UserID = Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]);
                 // The user name is stored encrypted in the cookie and is decrypted here; the user
                 // id is read as plain text.
                 UserName = ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]);
             }
           
            // Opened before the collection and message inserts, because both build their
            // SqlCommand on exsql.con.
            exsql.Open();

           

            ChangeHope_fc.Check_num(id);
            ChangeHope_CMS sqlpage = new ChangeHope_CMS();

            string name ="";
            if (Request.QueryString["Proname"] != null)
            {
                name = Request.QueryString["Proname"];
            }
            //收藏
            if (Request.QueryString["Flag"] != "" && name != "")
            {

                if (UserName == null || UserName == "")
                {
                    ChangeHope_fc.Show_Msg("你还没有登陆，请登陆！", "Default.aspx");
                    // Response.End stops the request here, so no insert runs for anonymous users.
                    Response.End();
                }
                else
                {
                    string sqlstr = "insert into YX_Collection (YX_CollUser,YX_CollName,YX_CollID,YX_CollTime) values (@YX_CollUser,@YX_CollName,@YX_CollID,@YX_CollTime)";
                    SqlCommand com = new SqlCommand(sqlstr, exsql.con);
                    com.Parameters.Add(new SqlParameter("@YX_CollUser", SqlDbType.VarChar, 50));
                    com.Parameters["@YX_CollUser"].Value = UserName;
                    com.Parameters.Add(new SqlParameter("@YX_CollName", SqlDbType.VarChar, 50));
                    com.Parameters["@YX_CollName"].Value = name;
                    com.Parameters.Add(new SqlParameter("@YX_CollID", SqlDbType.Int));
                    // Convert.ToInt32 throws on a non-numeric YX_MID, so nothing is inserted in
                    // that case.
                    com.Parameters["@YX_CollID"].Value = Convert.ToInt32(id);
                    com.Parameters.Add(new SqlParameter("@YX_CollTime", SqlDbType.DateTime));
                    com.Parameters["@YX_CollTime"].Value = DateTime.Now;
                    //执行
                    com.ExecuteNonQuery();
                    ChangeHope_fc.Show_Msg("成功收藏！", "ShowProduct.aspx?YX_MID=" + id + "");
                    Response.End();
                }
            }



           


            //留言评论
            string add = "";
            // Any non-empty action value turns on the message branch; the form that this page
            // renders further down posts action=ly.
            if (Request["action"] != null && Request["action"] != "")
            {
                add = "ly";
            }
            if (add == "ly")
            {
                if (Request["leavemsgarea"] == null || Request["leavemsgarea"] == "")
                {
                    ChangeHope_fc.Show_Msg("请填写留言评论内容！");
                    Response.End();
                }
                // yx_user carries the seller's id from the hidden field of that form, so this
                // blocks sellers from messaging their own product.
                if (Convert.ToInt32(Request["yx_user"]) == UserID)
                {
                    ChangeHope_fc.Show_Msg("你不能给自已留言！");
                    Response.End();
                }
                if (UserName == null || UserName == "")
                {
                    ChangeHope_fc.Show_Msg("你还没有登陆，请登陆！", "yx_viplogin.aspx");
                    Response.End();
                }
                else
                {
                    // The literal 1 for YX_voidType matches the yx_voidtype=1 filter of the
                    // question query further down, so saved messages appear there.
                    string sqlstr = "insert into yx_vote (YX_voidType,YX_SellUser,YX_ProID,YX_VoidhfTime,YX_voteContent,YX_maiuser) values (1,@YX_SellUser,@YX_ProID,@YX_VoidhfTime,@YX_voteContent,@YX_maiuser)";
                    //执行语句
                    SqlCommand com = new SqlCommand(sqlstr, exsql.con);
                    com.Parameters.Add(new SqlParameter("@YX_SellUser", SqlDbType.Int));
                    com.Parameters["@YX_SellUser"].Value = Convert.ToInt32(Request["yx_user"]);
                    com.Parameters.Add(new SqlParameter("@YX_ProID", SqlDbType.Int));
                    com.Parameters["@YX_ProID"].Value = Convert.ToInt32(id);
                    com.Parameters.Add(new SqlParameter("@YX_VoidhfTime", SqlDbType.DateTime));
                    com.Parameters["@YX_VoidhfTime"].Value = System.DateTime.Now;
                    com.Parameters.Add(new SqlParameter("@YX_voteContent", SqlDbType.Text));
                    com.Parameters["@YX_voteContent"].Value = Request["leavemsgarea"];
                    com.Parameters.Add(new SqlParameter("@YX_maiuser", SqlDbType.Int));
                    com.Parameters["@YX_maiuser"].Value = UserID;
                    com.ExecuteNonQuery();
                    // The redirect target carries only YX_MID, so the reloaded page does not run
                    // this branch again.
                    ChangeHope_fc.Show_Msg("留言评论成功！", "ShowProduct.aspx?YX_MID=" + id + "");
                    Response.End();
                }

            }

            // The cookie starts as "0" so there is a value to fall back on when the browser sent
            // no showpro cookie.
            Cooki.Value = "0";
            Response.Cookies.Add(Cooki);

            // Takes the browser's showpro cookie if it exists, otherwise keeps "0"; the viewed id
            // is then appended with a comma.
            Cooki.Value = (Request.Cookies["showpro"] ?? Cooki).Value;
            Response.Cookies.Add(Cooki);
            // For an incoming cookie of "0,5" and YX_MID 7 the value becomes "0,5,7"; the
            // ten-minute expiry is set on the same object afterwards.
            Response.Cookies["showpro"].Value += "," + id;
            Cooki.Expires = DateTime.Now.Add(TimeSpan.FromMinutes(10));
            //取出产品编号
            int p_id = Convert.ToInt32(Request["YX_MID"]);
            ChangHope_Product showpro = new ChangHope_Product();
            //更新定时时间
            showpro.updatepaipai();
            showpro.SelectPro(p_id);

            yx_zt = showpro.YXsj;
            comity = showpro.comitys;
            yx_num = showpro.yx_num;
            //添加时间
            YX_sj = showpro.addsj;
            YX_Proyxq = showpro.YXProyxq;
            //转换成时间
            DateTime aa = Convert.ToDateTime(YX_sj);
            // The end time is the add time plus YX_Proyxq days; for example, an item added at
            // 09:00 with YX_Proyxq 7 ends at 09:00 seven days later.
            DateTime bb = aa.AddDays(YX_Proyxq);
            DateTime cc = DateTime.Now;
            bb.Subtract(cc);
            strxx = strxx + " <LI><B>开始时间：</B> " + YX_sj + " </LI>";
            strxx = strxx + " <LI><B>结束时间：</B> " + bb.ToString() + " </LI>";

            // miao is passed to the client-side showtime script and drives the buy-button choices
            // below, where a positive value and the stock count select the case.
            int miao = showpro.Getprosj(YX_sj, YX_Proyxq);
            StringBuilder time = new StringBuilder();
            time.Append("<script type='text/javascript' src='Include/showtime.js' charset='gb2312'></script>\r\n<span id='time2'></span>\r\n<script>");
            time.Append("\r\nshowtime('time2'," + miao + ",1);</script>");

            sysj = time.ToString();

            // A nonzero yx_zt replaces the countdown script with a fixed text, which ends up in
            // {$yx_sysj$}.
            if (yx_zt != 0)
            {
                sysj = "暂未上架";

            }



            //交易记录
            StringBuilder joy = new StringBuilder();
            // The header row is shared by both buying modes; each mode appends its own rows and
            // the closing table tag.
            joy.Append("<table width='100%'  border=0 cellpadding=0 cellspacing=0 id=price_list align=center> ");
            joy.Append(" <tr align=center> ");
            joy.Append(" <td height=24 class=price_list_head>买家</td> ");
            joy.Append(" <td class=price_list_head>&nbsp;</td> ");
            joy.Append(" <td class=price_list_head>出价</td> ");
            joy.Append(" \r\n    <td class=price_list_head>购买数量</td> ");
            joy.Append(" <td class=price_list_head>时间</td> ");
            joy.Append(" <td class=price_list_head>状 态</td> ");
            joy.Append(" </tr>");
            try
            {
                //购买方式
                YX_Progmfs = showpro.YXProgmfs;
                // YXProgmfs 0 selects the fixed-price path and any other value selects the auction
                // path; each path sets strgmfs, the button scripts, xxqk, the trade rows and
                // prospric.
                if (YX_Progmfs == 0)
                {
                    strgmfs = "一口价";
                    // comity distinguishes group buying from ordinary fixed price; the first
                    // argument to showBuyType is 1 here, 2 for group buying and 3 for auctions.
                    if (yx_zt == 0 && comity != "团购")
                    {
                        // With miao above 0 and stock left the state is 1, with miao above 0 and
                        // no stock it is 3, and it is 2 otherwise.
                        if (miao > 0 && showpro.YXKcNum > 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(1,1);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(1,1);</script>";
                        }
                        else if (miao > 0 && showpro.YXKcNum <= 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(1,3);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(1,3);</script>";
                        }
                        else
                        {
                            strgmfspic = "<script language=javascript>showBuyType(1,2);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(1,2);</script>";
                        }
                    }
                    else if (yx_zt == 0 && comity == "团购")
                    {
                        // Stock above 0 but below yx_num gives state 2 and stock at or above
                        // yx_num gives state 1; for example, stock 4 with yx_num 10 gives (2,2).
                        if (miao > 0 && showpro.YXKcNum > 0 && showpro.YXKcNum < showpro.yx_num)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,2);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(2,2);</script>";
                        }
                        else if (miao > 0 && showpro.YXKcNum > 0 && showpro.YXKcNum >= showpro.yx_num)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,1);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(2,1);</script>";
                        }
                        else if (miao > 0 && showpro.YXKcNum <= 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,3);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(2,3);</script>";
                        }
                        else
                        {
                            // miao of 0 or less falls through to (2,2), the same state as stock
                            // that is below the target.
                            strgmfspic = "<script language=javascript>showBuyType(2,2);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(2,2);</script>";

                        }
                    }
                    //价格
                    this.prospric = showpro.YXProPrice.ToString();
                    //销售情况
                    this.xxqk = "<DIV><SPAN class=font_gray>销售情况：</SPAN> 售出<SPAN class='number b fontOrange'> " + showpro.YXXSNum + " </SPAN>&nbsp;件；还剩&nbsp;<SPAN class='number b fontOrange' id=auction_num></SPAN>" + showpro.YXKcNum + "   件</DIV>";

                    //聚敛成交记录
                    string sqljl = "";

                    // Only the five most recent orders are listed, newest first, joined to the
                    // buyer's account for the name and QQ.
                    sqljl = "select top 5 yx_reuserid,yx_orderdis,yx_sumprice,yx_sumcount,yx_orderdate,yx_user,yx_userqq from yx_orderform inner join yx_userinfo on yx_orderform.yx_reuserid=yx_userinfo.yx_userid where yx_proid=" + Convert.ToInt32(id) + " order by yx_orderdate desc";

                    SqlDataReader read = exsql.Re_dr(sqljl);
                    string qq = "";
                    while (read.Read())
                    {
                        // yx_orderdis decides whether the buyer's QQ is shown through dis_userQQ
                        // or replaced by a hidden marker.
                        if (Convert.ToInt32(read["yx_orderdis"]) != 0)
                        {
                            qq = sqlpage.dis_userQQ(read["yx_userqq"].ToString());
                        }
                        else
                        {
                            qq = "(已隐藏)";
                        }

                        joy.Append("<tr align=center class=LineBg0> ");
                        // The user name is HTML-encoded, while the price, count and date are
                        // written as stored.
                        joy.Append(" <td height=30 class=price_list_main width='20%'>" + Server.HtmlEncode(read["yx_user"].ToString()) + "</td><td align=left class=price_list_main style=color:#808080>" + qq + "</td> ");
                        joy.Append(" <td class=price_list_main>" + read["yx_sumprice"] + " </td>");
                        joy.Append("<td class=price_list_main>" + read["yx_sumcount"] + "件 </td> ");
                        joy.Append(" <td class=price_list_main>" + read["yx_orderdate"] + "</td> ");
                        joy.Append(" <td class=price_list_main>成功 </td> ");
                        joy.Append(" </tr>  ");
                    }
                    joy.Append("</table>");
                    read.Close();
                    read.Dispose();
                    Hope_xxjl = joy.ToString();
                }
                else
                {
                    strgmfs = "拍卖价";
                    if (yx_zt == 0)
                    {
                        // Auctions ignore comity; stock and miao choose between state 1 and state
                        // 3, and a nonzero yx_zt gives state 2.
                        if (miao > 0 && showpro.YXKcNum > 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(3,1);</script>";
                            Hope_gmfs = "<script>showBuyType2(3,1);</script>";
                        }
                        else
                        {
                            strgmfspic = "<script language=javascript>showBuyType(3,3);</script>";
                            Hope_gmfs = "<script>showBuyType2(3,3);</script>";
                        }
                    }
                    else
                    {
                        strgmfspic = "<script language=javascript>showBuyType(3,2);</script>";
                        Hope_gmfs = "<script>showBuyType2(3,2);</script>";
                    }
                    // 销售情况
                    this.xxqk = "<DIV id=qsjg><SPAN class=font_gray>初始价格：</SPAN><SPAN class='number b fontOrange'> " + showpro.YXProPrice + "</SPAN>&nbsp;元；加价幅度&nbsp;<SPAN class='number b fontOrange' id=auction_num></SPAN>" + showpro.YXProjjpd + "  元</DIV>";


                    //聚敛成交记录
                    string sqljl = "";

                    // The five latest bids are read, newest first; only the first row counts as
                    // the current leader.
                    sqljl = "select top 5 yx_reuserid,yx_reusercj,yx_adddate,yx_user,yx_userqq from yx_paipai inner join yx_userinfo on yx_paipai.yx_reuserid=yx_userinfo.yx_userid where yx_proid=" + Convert.ToInt32(id) + " order by yx_adddate desc";

                    SqlDataReader read = exsql.Re_dr(sqljl);
                    string qq = "";

                    string strcgcj = "";
                    int mm = 1;
                    while (read.Read())
                    {
                        qq = sqlpage.dis_userQQ(read["yx_userqq"].ToString());
                        // The first row gets one label if miao is negative (the auction has ended)
                        // and another if it is still running; every later row gets the third
                        // label.
                        if (mm == 1 && miao < 0)
                        {
                            strcgcj = "成功购卖<img src=images/okhank.gif>";

                        }
                        else if (mm == 1)
                        {
                            strcgcj = "领先<img src=images/okhank.gif>";
                        }
                        else
                        {
                            strcgcj = "出局";
                        }

                        joy.Append("<tr align=center class=LineBg0> ");
                        joy.Append(" <td height=30 class=price_list_main width='20%'>" + Server.HtmlEncode(read["yx_user"].ToString()) + "</td><td align=left class=price_list_main style=color:#808080>" + qq + "</td> ");
                        joy.Append(" <td class=price_list_main>" + read["yx_reusercj"] + " </td>");
                        joy.Append("<td class=price_list_main>1件 </td>");
                        joy.Append("<td class=price_list_main>" + read["yx_adddate"] + "</td>  <td class=price_list_main> " + strcgcj + "</td> ");
                        joy.Append(" </tr>  ");
                        mm++;
                    }
                    joy.Append("</table>");
                    read.Close();
                    read.Dispose();

                    exsql.Close();
                    Hope_xxjl = joy.ToString();

                    //拍卖最高价格
                    object getmaxprice = new object();
                    //执行
                    getmaxprice = exsql.YX_GetObj("select max(yx_reusercj) from yx_paipai where yx_proid=" + Convert.ToInt32(id) + "");
                    //最高出价
                    if (getmaxprice.ToString() != null && getmaxprice.ToString() != "")
                    {
                        prospric = getmaxprice.ToString();
                    }
                    else
                    {
                        //价格
                        this.prospric = showpro.YXProPrice.ToString();
                    }
                }

                // 运费
                YX_Proyfdyf = showpro.YXProyfdyf;
                // A YXProyfdyf of 1 leaves the shipping block empty, which removes its placeholder
                // from the page.
                if (YX_Proyfdyf == 1)
                {
                    stryfdyf = "";
                }
                else
                {
                    YX_Propy = showpro.YXPropy;
                    YX_Prokd = showpro.YXProkd;
                    this.stryfdyf = "<DIV id=trMailType><SPAN class=font_gray>运　　费：</SPAN> " + YX_Propy + " 元(平邮) 或 " + YX_Prokd + " 元(快递)</DIV>";
                }

                //所在地
                yx_sf = showpro.YXProsf;
                yx_cs = showpro.YXProcs;
                // Province and city are resolved through the same province lookup and
                // concatenated; a zero id adds nothing, and both zero leaves strsf null.
                if (yx_sf != 0)
                {
                    strsf = ChangeHope_CMS.province(yx_sf);
                }
                if (yx_cs != 0)
                {
                    strcs = ChangeHope_CMS.province(yx_cs);
                }
                strsf = strsf + strcs;
                //宝贝成色

                YXProyb = showpro.YXProyb;
                // Values 0 and 1 give the same label, 2 gives another, and any other value gives
                // the third.
                if (YXProyb == 0)
                {
                    strbx = "全新";
                }
                else if (YXProyb == 1)
                {
                    strbx = "全新";
                }
                else if (YXProyb == 2)
                {
                    strbx = "二手";
                }
                else
                {
                    strbx = "陈列品";
                }
                YX_Probx = showpro.YXProbx;
                YX_Prohp = showpro.YXProhp;
                YX_cSendType = showpro.YXProjyfs;
                probm = showpro.YBMa;


                if (YX_Probx == 1) //保修
                {
                    strxx += "<LI><B>保　　修：</B> 有保修 </LI>";
                }
                else
                {
                    strxx += "<LI><B>保　　修：</B> 无保修 </LI>";
                }
                if (YX_Prohp == 1) //发票
                {
                    strxx += " <LI><B>发　　票：</B> 有发票 </LI>";
                }
                else
                {
                    strxx += " <LI><B>发　　票：</B> 无发票 </LI>";
                }
                // Appended to a null string, so yx_zffs begins as this notice; only the final else
                // of the send-type chain replaces it.
                yx_zffs += "<table width='100%' style='border: 1px dashed #DDCF8F;background-color: #FFFFed;'><tr><td><img src=images/nozfb.gif></td><td>该商品不支持支付宝，请注意交易风险！</td></table>";
                // Send types 1, 2 and 3 map to fixed payment labels; any other value, 0 included,
                // is shown as the online payment option together with its own notice.
                if (YX_cSendType == 1) //发货方式 ，款到发货
                {
                    strxx += " <LI><B>付款方式：</B> 款到发货</LI>";
                }
                else if (YX_cSendType == 2) //发货方式 ，货到付款
                {
                    strxx += " <LI><B>付款方式：</B> 货到付款</LI>";
                }
                else if (YX_cSendType == 3) //发货方式 ，
                {
                    strxx += " <LI><B>付款方式：</B> 见商品详情描述 </LI>";
                }
                else
                {
                    strxx += " <LI><B>付款方式：</B> 支付宝支付 </LI>";
                    yx_zffs = "<table width='100%' style='border: 1px dashed #DDCF8F;background-color: #FFFFed;'><tr><td><img src=images/zfb.gif></td><td>此商品支持支付宝，网上汇款免手续费。收货满意后卖家才能拿钱，货款都安全！</td></table>";
                }


                YXviewnum = showpro.YXViewNum;
                proname1 = showpro.YXProductName;
                prodw = showpro.YXProDw;
                prowht = showpro.YXProWeight.ToString();
                procon = showpro.YXProCon;
                proxxcon = showpro.YXProXXCon;
                Dzstr = showpro.YXProDZ;
                classid = showpro.YXClass;
                YX_Bpic = showpro.YXBpic;
                YX_Spic = showpro.YXSpic;
                // Only an empty string triggers the placeholder image; a null YXSpic is kept as it
                // is.
                if (YX_Spic == "")
                {
                    YX_Spic = "images/nopic.gif";
                }
                Prokc = showpro.YXKcNum.ToString();
                userid = showpro.YXUserid;
                pinpai = showpro.YXPinPai;
                strsxid = showpro.YXProsxid;
                skinid = showpro.YXproskin;

            }
            catch (Exception ex)
            {
                // Rewraps with the same message and keeps the original as the inner exception, so
                // any failure in the product step ends the request.
                throw new Exception(ex.Message, ex);
            }


            // Runs after the try block, so a classid of 0 is used when the product step did not
            // set it, and classname then stays null if no row matches.
            string strsql = "select YX_ClassName from YX_ProductClass where YX_ID=" + classid;
            SqlDataReader reader = exsql.Re_dr(strsql);
            if (reader.Read())
            {
                classname = reader[0].ToString();
            }
            reader.Close();
            //卖家信息
            strsql = "select yx_userid,yx_user,yx_logintime,yx_sfzpic,yx_userrank,yx_userqq,yx_usertname,YX_Regtime,YX_Authentication,yx_credit,yx_bcredit from yx_userinfo where yx_userid=" + userid + "";
            SqlDataReader drforsel = exsql.Re_dr(strsql);

            string comment = "";
            string sellerQQ = "";
            string user = "";
            try
            {

                if (drforsel.Read())
                {

                    // The seller's QQ is formatted through dis_userQQ only when present; otherwise
                    // sellerQQ stays empty in the output.
                    if (drforsel["yx_userqq"].ToString() != null && drforsel["yx_userqq"].ToString() != "")
                    {
                        sellerQQ = sqlpage.dis_userQQ(drforsel["yx_userqq"].ToString());

                    }
                    user = drforsel["yx_user"].ToString();

                    comment = "<DIV id=CommInfo><DIV id=UserInfoHead><B>卖家信息 </B></DIV><DIV id=UserInfo><DIV id=sellerShow>卖家昵称：<SPAN id=sellerName>&nbsp;";
                    // Display names are HTML-encoded and the login name is URL-encoded for the
                    // profile link; both credit values are shown as numbers next to
                    // sqlpage.credit's output.
                    comment = comment + "<A title=\"" + Server.HtmlEncode(drforsel["yx_usertname"].ToString()) + "\" href=infouser.aspx?uin=" + Server.UrlEncode(drforsel["yx_user"].ToString()) + " target=_blank>" + Server.HtmlEncode(drforsel["yx_usertname"].ToString()) + " </A></SPAN></DIV><DIV>咨询卖家： <SPAN align=left>" + sellerQQ + "</SPAN> </DIV><DIV>卖家信用： <SPAN align=left>" + drforsel["yx_credit"] + "&nbsp;" + sqlpage.credit(Convert.ToInt32(drforsel["yx_credit"])) + "</SPAN> </DIV><DIV>买家信用： <SPAN align=left>" + drforsel["yx_bcredit"] + "&nbsp;" + sqlpage.credit(Convert.ToInt32(drforsel["yx_bcredit"])) + "</SPAN> </DIV>";
                    comment = comment + "<DIV>最近登录： " + drforsel["yx_logintime"].ToString() + " </DIV><DIV>注册时间： " + drforsel["YX_Regtime"].ToString() + " </DIV>";
                    // The verified badge depends on YX_Authentication being 1; any other value
                    // shows the unverified text.
                    if (drforsel["yx_sfzpic"] != null && Convert.ToInt32(drforsel["YX_Authentication"]) == 1)
                    {
                        comment += "<DIV>认证信息：<img alt='身份证认证' src=images/idcard.gif></DIV>";
                    }
                    else
                    {
                        comment += "<DIV>认证信息：暂未认证</DIV>";
                    }

                    comment += "<DIV id=userInfoShop><A href=showshop.aspx?uin=" + Server.UrlEncode(user) + "><img src=images/info_btn_shop_big.gif></A></DIV></DIV></DIV>";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Closes the reader in finally, so the next query on exsql starts with no open
                // reader even when building the HTML fails.
                drforsel.Close();
                drforsel.Dispose();
            }
            //品牌
            if (pinpai != null && pinpai != "" && pinpai != "0")
            {
                strsql = "select yx_pinpainame from yx_pinpai where yx_id=" + Convert.ToInt32(pinpai) + "";
                strpinpai = exsql.YX_GetObj(strsql).ToString();
                strpinpai = "<DIV id=trMailType><SPAN class=font_gray>品　　牌：</SPAN> " + strpinpai + "</DIV>";
            }
           

            string catename = "";
            string categor = "";
            if (strsxid != null && strsxid != "")
            {
                // strsxid is a comma-separated list of attribute ids; for "3,0,8" only 3 and 8
                // produce list items, each labelled with its parent attribute's name.
                string[] arrysx = strsxid.Split(',');
                for (int m = 0; m < arrysx.Length; m++)
                {
                    if (arrysx[m] != "0")
                    {
                        strsql = "select yx_name from yx_prosx where yx_id=(select yx_parentid from yx_prosx where yx_id=" + Convert.ToInt32(arrysx[m]) + ") ";
                        catename = exsql.YX_GetObj(strsql).ToString();
                        strsql = "select yx_name from yx_prosx where yx_id=" + Convert.ToInt32(arrysx[m]) + "";
                        categor = exsql.YX_GetObj(strsql).ToString();
                        strsx = strsx + "<LI class= title=" + catename + "><B>" + catename + "：</B>" + categor + " </LI>";
                    }
                }
            }
            //问题与评论
            strsql = "select top 5 yx_id,yx_maiuser,yx_votecontent,yx_hfContent,yx_user,yx_votetiem,yx_voidhftime from yx_vote inner join yx_userinfo on yx_vote.yx_maiuser=yx_userinfo.yx_userid where yx_proid=" + Convert.ToInt32(id) + " and yx_voidtype=1 ";
            // The seller sees every question, answered or not; other visitors see only questions
            // with a non-empty reply.
            if (UserID == userid)
            {
                strsql += " order by yx_voidhftime desc";
            }
            else
            {
                strsql += " and yx_hfcontent<>'' order by yx_voidhftime desc";
            }
            SqlDataReader drvote = exsql.Re_dr(strsql);
            StringBuilder strsb = new StringBuilder();
            int i = 0;
            string bcolor = "";
            try
            {

                while (drvote.Read())
                {
                    // Rows alternate background colours, starting with white for the first row (i
                    // = 0).
                    if (i % 2 == 0)
                    {
                        bcolor = "#ffffff";
                    }
                    else
                    {
                        bcolor = "#F8F8F8";
                    }

                    strsb.Append("<table width='100%' border=0 bgcolor=" + bcolor + "><tr><td align=left><a href=infouser.aspx?uin=" + Server.UrlEncode(drvote["yx_user"].ToString()) + ">" + Server.HtmlEncode(drvote["yx_user"].ToString()) + "</a></td><td width=130>");
                    // Only the seller gets the management links; reply and delete appear for
                    // unanswered questions, and only delete appears once answered.
                    if (UserID == userid)
                    {
                        if (drvote["yx_hfContent"].ToString() == "")
                        {
                            strsb.Append("<a href=yx_provotere.aspx?proid=" + id + "&voteid=" + Convert.ToInt32(drvote["yx_id"]) + " ><img border=0 src=images/comm_btn_reply.gif></a>&nbsp;<a href=yx_provotere.aspx?Action=del&proid=" + id + "&voteid=" + Convert.ToInt32(drvote["yx_id"]) + " ><img src=images/comm_btn_delete.gif border=0></a>");
                        }
                        else
                        {
                            strsb.Append("<a href=yx_provotere.aspx?Action=del&proid=" + id + "&voteid=" + Convert.ToInt32(drvote["yx_id"]) + " ><img src=images/comm_btn_delete.gif></a>");
                        }
                    }

                    strsb.Append("</td></tr><tr><td align=left><img src=images/comm_btn_question.gif align=center>&nbsp;&nbsp;" + Server.HtmlEncode(drvote["yx_votecontent"].ToString()) + "</td><td width=130 style='color:#959595'>[" + drvote["yx_votetiem"] + "]</td></tr>");
                    strsb.Append("<tr><td align=left><img src=images/comm_btn_answer.gif align=center>&nbsp;&nbsp;" + Server.HtmlEncode(drvote["yx_hfContent"].ToString()) + "</td><td width=130 style='color:#959595'>[" + drvote["yx_voidhftime"] + "]</td></tr></table>");
                    i++;
                }
                // Visitors who are not the seller get either a login prompt (UserID 0) or the
                // question form that posts back with action=ly.
                if (UserID != userid)
                {
                    if (UserID == 0)
                    {
                        strsb.Append("您要先<a href=yx_viplogin.aspx>登录</a>才能给店主留言 :)");
                    }
                    else
                    {
                        strsb.Append("<form action=ShowProduct.aspx method=post><input type=hidden name=YX_MID value=" + id + "><input type=hidden name=yx_user value=" + userid + "><input type=hidden value=ly name=action><TABLE cellSpacing=0 cellPadding=0 align=center border=0><TBODY><TR>");

                        strsb.Append("<TD align=left><IMG height=11 src=images/logo_question.gif width=16>咨询或评论：\u00A0（字数在2~120之间） </TD>\r\n      <TD align=right></TD>\r\n    </TR>\r\n    <TR>\r\n      <TD align=middle colSpan=2><DIV id=hide_msg></DIV>\r\n          <TEXTAREA id=leavemsgarea  name=leavemsgarea rows=7 cols=80></TEXTAREA></TD>\r\n    </TR>\r\n    <TR>\r\n      <TD height=24 colspan=2 align=center>\u00A0\u00A0\r\n          <INPUT type=submit value= 确　定  name=Submit>\r\n        \u00A0\u00A0\r\n      <INPUT type=reset value= 清　空  name=Submit></TD>\r\n    </TR>\r\n  </TBODY>\r\n</TABLE></Form>\r\n");

                    }
                }
            }
            catch
            {
            }
            finally
            {
                drvote.Close();
                drvote.Dispose();
            }

            //风格
            if (skinid != 0)
            {
                proskin = "procss/skin2.css";
                object objskin = exsql.YX_GetObj("select yx_skincontent from yx_proskin where YX_id=" + skinid + "");
                if (objskin != null)
                {
                    proskin = "procss/" + objskin.ToString() + ".css";
                }
                else
                {
                    proskin = defaultskin();
                }
            }
            else
            {
                proskin = defaultskin();
            }



            //更新浏览次数
            strsql = "update YX_Product set YX_ViewNum=YX_ViewNum+1 where YX_ID=" + Convert.ToInt32(id);
            // Runs on every plain view of the page; the collection and message branches end the
            // response earlier and so do not reach it.
            exsql.YX_ExecSql(strsql);


            string strTags = "";
            StringBuilder strBuilder = new StringBuilder();
            ChangeHope_CMS cms = new ChangeHope_CMS();
            // The template is fetched for "ShowProduct" and the site's current template id, then
            // passed through the user, HTML and static tag steps in that order before the page
            // placeholders are replaced.
            strTags = cms.GetMob("ShowProduct", cms.TemplateID());


            //根据用户ID获取用户填充标签
            strTags = cms.GetUserTag(strTags);

            //选择性替换标签
            strTags = cms.ReplaceHtmlTag(strTags);

            //获取固定的标签,如网站名称“{ChangeHope:SiteName/}”
            strTags = cms.GetStaticTag(strTags);

            strBuilder.Append(strTags);
            // The shop owner's name is looked up again by the product id from the request and
            // HTML-encoded before insertion.
            strBuilder.Replace("{$Hope_ShopUser$}", Server.HtmlEncode(Convert.ToString(exsql.YX_GetObj("select yx_user from yx_userinfo where yx_userid=(select yx_userid from yx_product where yx_id=" + Convert.ToInt32(HttpContext.Current.Request["YX_MID"]) + ")"))));

            // StringBuilder.Replace with a null value removes the placeholder, so fragments left
            // unset above simply disappear from the page.
            strBuilder.Replace("{$Hope_yx_zffs$}", yx_zffs);

            strBuilder.Replace("{$Hope_proskin$}", proskin);
            strBuilder.Replace("{$Hope_Vote$}", strsb.ToString());
            strBuilder.Replace("{$Hope_xxjl$}", Hope_xxjl);
            strBuilder.Replace("{$Hope_gmfs$}", Hope_gmfs);
            strBuilder.Replace("{$yx_sysj$}", sysj);

            strBuilder.Replace("{$yx_strxx$}", strxx);

            strBuilder.Replace("{$yx_strsx$}", strsx);
            strBuilder.Replace("{$strpinpai$}", strpinpai);
            //卖家信息
            strBuilder.Replace("{$YX_struserinfo$}", comment);
            //浏览次数
            strBuilder.Replace("{$YX_viewnum$}", YXviewnum.ToString());
            //宝贝成色
            strBuilder.Replace("{$YX_bx$}", strbx);
            //所在城市
            strBuilder.Replace("{$YX_area$}", strsf);

            strBuilder.Replace("{$YX_xxqk$}", "" + xxqk + "");
            //购买方式,根据YX_Progmfs的值配给出图片
            strBuilder.Replace("{$YX_strgmfspic$}", strgmfspic);
            strBuilder.Replace("{$YX_Proyfdyf$}", stryfdyf);
            strBuilder.Replace("{$YX_Progmfs$}", strgmfs);
            strBuilder.Replace("{$Hope_Show_Prokc$}", Prokc);
            strBuilder.Replace("{$Hope_Show_ProID$}", id);
            strBuilder.Replace("{$Hope_Show_ClassName$}", classname);
            strBuilder.Replace("{$Hope_Show_ClassID$}", classid.ToString());
            strBuilder.Replace("{$Hope_Show_ProSPic$}", YX_Spic);
            strBuilder.Replace("{$Hope_Show_ProName$}", proname1);
            strBuilder.Replace("{$Hope_Show_ProBianMa$}", probm);
            strBuilder.Replace("{$Hope_Show_ProDw$}", prodw);
            strBuilder.Replace("{$Hope_Show_ProWht$}", prowht);
            strBuilder.Replace("{$Hope_Show_Procon$}", procon);
            strBuilder.Replace("{$Hope_Show_ProXXcon$}", proxxcon);
            // prospric is either the product price or the highest bid; it is parsed as a double
            // and rounded to two decimals through C1Round.
            strBuilder.Replace("{$Hope_Show_ProPic$}", C1Round(Convert.ToDouble(prospric),2).ToString());
            strBuilder.Replace("{$Hope_Skin$}", cms.SitSkinName());
            //库存数量
            string YXsql = "select sum(YX_Sumcount) from YX_OrderForm where YX_Proid=" + Convert.ToInt32(id) + "";

            // Uses a new YX_sql instance instead of exsql for the sold-quantity sum.
            YX_sql retrunsum = new YX_sql();
            object objSum = retrunsum.YX_GetObj(YXsql);
            // SUM over no orders gives NULL, whose string form is empty, so the full yx_num is
            // kept; with yx_num 10 and 3 sold, 7 remain.
            if (objSum.ToString() != "")
            {
                objSum = yx_num - Convert.ToInt32(objSum);
            }
            else
            {
                objSum = yx_num;
            }

            string str_num = "";
            // The remaining count is shown only for group-buy products; others get an empty string
            // in {$yx_tgsl$}.
            if (comity == "团购")
            {
                str_num = "<div id=dnum name=dnum>还差<font color=red>" + objSum + "</font>件就可以团购了</div>";
            }
            else
            {
                str_num = "";
            }
            strBuilder.Replace("{$yx_tgsl$}", str_num);


            Response.Write(strBuilder.ToString());
            // The template output is the whole response; ending here keeps the .aspx markup from
            // being rendered after it.
            Response.End();
        }
    }

    //四舍五入
    private double C1Round(double value, int digit)
    {
        // Rounds half up by scaling, adding 0.5 and flooring; for 2.678 with digit 2 the steps are
        // 267.8, 268.3, 268, giving 2.68.
        double vt = Math.Pow(10, digit);
        double vx = value * vt;
        vx += 0.5;
        // Flooring rounds halves toward positive infinity, so -2.5 with digit 0 becomes -2.
        return (Math.Floor(vx)) / vt;
    }


    /// <summary>
    /// Returns the stylesheet path of the skin flagged YX_default=1, or skin1.css when there is no
    /// such row.
    /// </summary>
    public string defaultskin()
    {
        object objskin = exsql.YX_GetObj("select yx_skincontent from yx_proskin where YX_default=1");
        string skinstr = "";
        if (objskin != null)
        {
            skinstr = "procss/" + objskin.ToString() + ".css";
        }
        else
        {
            skinstr = "procss/skin1.css";
        }
        return skinstr;

    }
}
