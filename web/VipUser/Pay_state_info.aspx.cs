/*
 * Shows one order's details and progress to a logged-in user and lets them move the order's status
 * forward or close it. Page_Load first checks the login cookie and that the order belongs to that
 * user. It then handles any status change sent back by the page's own form or link, and after that
 * reads the order row. From that row it builds two HTML fragments, the order table and a status
 * checklist with a form, and fills them into a CMS template. The helper methods look up the
 * payment type, the pay prompt and a party's contact line, all sharing the one Exsql connection.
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
using ChangeHope;
using System.Text;
using RALTAFEN.Pages;


public partial class Vipuser_Pay_state_info : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    /// <summary>
    /// Both ids are read from the request when the page object is built. A missing value gives 0,
    /// and a non-numeric one throws before Page_Load runs.
    /// </summary>
    int order_id = Convert.ToInt32(HttpContext.Current.Request["YX_ID"]);
    int product_id = Convert.ToInt32(HttpContext.Current.Request["YX_proID"]);
    public int userid;
    public int usertype;
    protected void Page_Load(object sender, EventArgs e)
    {

        // Without the site's login cookie the request stops here, so the cookie reads below always
        // find the cookie.
        if (Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()] == null)
        {
            ChangeHope.ChangeHope_fc.Show_Msg("请先登录", "../index.html");
            Response.End();
        }
        else
            userid = Convert.ToInt32(Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"]);
        // The order id is joined into the SQL text, and the user values are bound as parameters. A
        // row is found only if the cookie's user id matches yx_userid or yx_reuserid, or the
        // decrypted user name matches yx_orderuser.
        SqlDataAdapter sda = new SqlDataAdapter("select yx_orderstart from yx_orderForm where yx_id=" + order_id + " and (yx_userid=@userid or yx_reuserid=@userid or yx_orderuser=@username)", Exsql.con);
        sda.SelectCommand.Parameters.AddWithValue("@userid", userid);
        // The null fallback makes sure @username always has a value, even when decryption returns
        // null.
        sda.SelectCommand.Parameters.AddWithValue("@username", RALTAFEN.ProductPages.ProductCMS.Decrypt(Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"]) ?? "");
        DataSet ds = new DataSet();
        sda.Fill(ds);
        // No matching row means the order is missing or belongs to someone else, so the request
        // ends before any update.
        if (ds.Tables[0].Rows.Count == 0)
        {
            ChangeHope.ChangeHope_fc.Show_Msg("参数错误");
            Response.End();
        }
        // A status of 0 is raised to 1 the first time the order is viewed. The later read at the
        // ShowSql call then sees 1.
        if (ds.Tables[0].Rows[0]["yx_orderstart"].ToString() == "0")
        {
            Exsql.Executesql("update yx_orderForm set yx_orderstart=1 where yx_id=" + order_id + "");
        }
        // Any usertype other than "1" counts as 0. It decides which party's contact line is shown
        // and which checkbox each side gets.
        if (Request["usertype"] == "1")
            usertype = 1;
        else
            usertype = 0;
        String action = "";
        int start = 0;
        if (Request["action"] != null && Request["action"] != "")
        {
            action = Request["action"];
        }
        if (Request["start"] != null && Request["start"] != "")
        {
            start = Convert.ToInt32(Request["start"]);
        }
        // Only values other than 0 and 1 are saved. If the form is sent with no box ticked, start
        // stays 0, nothing is written and the page simply shows again.
        if (action == "savestart" && start != 0 && start != 1)
        {
            try
            {
                Exsql.Executesql("update YX_OrderForm set YX_OrderStart=" + start + " where yx_id=" + order_id + "");
                ChangeHope.ChangeHope_fc.Show_Msg("修改成功");
                Response.End();
            }
            catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
            {
                ChangeHope.ChangeHope_fc.Show_Msg("修改矢败");
                Response.End();
            }
        }
        else if (action == "close")
        {
            try
            {
                // Closing always writes status 6, whatever the current status is.
                Exsql.Executesql("update YX_OrderForm set YX_OrderStart=6 where yx_id=" + order_id + "");
                ChangeHope.ChangeHope_fc.Show_Msg("修改成功");
                Response.End();
            }
            catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
            {
                ChangeHope.ChangeHope_fc.Show_Msg("修改矢败");
                Response.End();
            }
        }
        String selectStr = jyfs();
        String Sql = "";
        if (usertype == 1)
            Sql = @"select * from YX_OrderForm where yx_id=" + order_id + "";
        else
            Sql = @"select * from YX_OrderForm where yx_id=" + order_id + "";
        // The finished SELECT text is sent as the 500-character @str input to the ShowSql
        // procedure. The row is read from that procedure's first result table.
        ChangeHope.YX_sql.YX_ProceducreParameter[] paraShow ={new ChangeHope.YX_sql.YX_ProceducreParameter{L_dbtPType= System.Data.SqlDbType.VarChar,
		L_iPSize=500,
		L_obPValue=Sql,
		L_pdDirection= System.Data.ParameterDirection.Input,
		L_strPName="@str"}
		};
        System.Data.DataSet dsShow = Exsql.YX_PROCEDURE_DataSet("ShowSql", paraShow);
        DataTable dimg = dsShow.Tables[0];
        StringBuilder sbConetnt = new StringBuilder();
        string state = "";
        string songhuo = "";
        if (dimg.Rows.Count > 0)
        {
            DataRow dimgrow = dimg.Rows[0];
            sbConetnt.Append("<TABLE width='100%' height=269 border=0 cellPadding=0 cellSpacing=0><TBODY>");
            sbConetnt.Append("<TR><TD align=right width=100 class=tdhead>商品名称：</TD><TD width=400 class=tdhead><A href=../../ShowProduct.aspx?YX_MID=" + product_id + ">" + dimgrow["yx_proname"] + "</A></TD></TR>");
            sbConetnt.Append("<TR><TD align=right class=tdhead>订单编号：</TD><TD class=tdhead>" + dimgrow["yx_orderformid"] + "</TD></TR>");
            sbConetnt.Append("<TR><TD align=right class=tdhead>交易类型：</TD><TD class=tdhead>" + selectStr + "</TD></TR>");
            // The unit price is derived, not stored. For a sum of 90 and a count of 3 it shows 30.
            // Double division by a count of 0 gives Infinity instead of throwing.
            sbConetnt.Append("<TR><TD align=right class=tdhead>商品总价：</TD><TD class=tdhead>" + dimgrow["yx_sumprice"] + "\xa0元(商品单价" + Convert.ToDouble(dimgrow["yx_sumprice"]) / Convert.ToDouble(dimgrow["yx_sumcount"]) + "元,商品数量\xa0" + dimgrow["yx_sumcount"] + "\xa0个)</TD></TR>");
            sbConetnt.Append("<TR id=trAdj1 style=DISPLAY: none><TD align=right class=tdhead>调整金额：</TD><TD class=tdhead>0.00\xa0元\xa0</TD></TR>");
            // A delivery type of 2 gets the express label, and every other value gets the
            // surface-mail label.
            if (Convert.ToInt32(dimgrow["yx_dgoodsType"]) == 2)
                songhuo = "快递";
            else
                songhuo = "平邮";
            sbConetnt.Append("<TR id=trMailFee style=DISPLAY: block><TD align=right class=tdhead>邮寄费用：</TD><TD class=tdhead>" + songhuo + "&nbsp;" + dimgrow["yx_dgoodsprice"] + "\xa0元\xa0</TD></TR>");
            // The amount due is the goods total plus postage, for example 90 + 10 = 100.
            sbConetnt.Append("<TR><TD align=right class=tdhead>应付金额：</TD><TD class=tdhead>" + (Convert.ToDouble(dimgrow["yx_sumprice"]) + Convert.ToDouble(dimgrow["yx_dgoodsprice"])) + "　元\xa0\xa0</TD></TR>");
            // Buyer-side viewers (usertype 0) see the contact for yx_userid, and the other side
            // sees the one for yx_reuserid.
            if (usertype == 0)
            {
                sbConetnt.Append("<TR><TD align=right class=tdhead>卖家信息：</TD><TD lass=tdhead class=tdhead>" + userinfo(Convert.ToInt32(dimgrow["yx_userid"])) + "<A href=# target=_blank>联系对方</A></TD></TR>");
            }
            else
            {
                sbConetnt.Append("<TR><TD align=right class=tdhead>买家信息：</TD><TD lass=tdhead class=tdhead>" + userinfo(Convert.ToInt32(dimgrow["yx_reuserid"])) + "<A href=# target=_blank>联系对方</A></TD></TR>");
            }
            // userinfo leaves its reader open. Reopening the connection here comes before zxzf
            // opens another reader on the same connection.
            Exsql.Close();
            Exsql.Open();
            // The address and phone fields are HTML-encoded before they go into the page.
            sbConetnt.Append("<TR id=trRecvAddr style=DISPLAY: block><TD align=right class=tdhead>收货信息：</TD><TD class=tdhead><SPAN class=fontOrange \r\n            style=FONT-SIZE: 12px>【提醒：收货信息为买家自己填写】<BR></SPAN>" + HttpUtility.HtmlEncode(dimgrow["yx_rgoodsuser"].ToString()) + "&nbsp;&nbsp;" + HttpUtility.HtmlEncode(dimgrow["yx_rgoodsaddr"].ToString()) + "(" + HttpUtility.HtmlEncode(dimgrow["yx_rgoodscode"].ToString()) + ")<BR>" + HttpUtility.HtmlEncode(dimgrow["yx_userpromoble"].ToString()) + "&nbsp;&nbsp;" + HttpUtility.HtmlEncode(dimgrow["yx_userpromoble"].ToString()) + "&nbsp;&nbsp;</TD></TR>");
            sbConetnt.Append(" </TBODY></TABLE>");
            if (usertype == 0)
            {
                state = @"<tr><td bgcolor='#FFFFFF'>&nbsp;您已经在 " + dimgrow["yx_orderdate"] + " 下单.</td></tr>";
                // The payment prompt appears only for usertype 0 while the status is 1.
                if (Convert.ToInt32(dimgrow["yx_orderstart"]) == 1)
                {
                    state += zxzf(Convert.ToInt32(dimgrow["yx_proid"]));
                }
            }
            else
            {
                state = @"<tr><td bgcolor='#FFFFFF'>&nbsp;下单日期 " + dimgrow["yx_orderdate"] + " .</td></tr>";
            }
            state += @"<form action=Pay_state_info.aspx method=post><tr><td bgcolor='#FFFFFF'  align=left class=tdhead>修改订单状态:<br>";
            // Each status from 1 to 5 marks the earlier stages with √ and the later ones with ×.
            // The highlighted part is the current next step. A checkbox named start carries the
            // next status value.
            if (Convert.ToInt32(dimgrow["yx_orderstart"]) == 1)
            {
                state += "<div style='color:#ff6600;font-size:14px'>";
                if (usertype == 1)
                {
                    state += "×等待买家付款<br>";
                }
                else
                {
                    state += "×等待买家付款<br>";
                }
                state += "</div>×等待卖家发货<br>";
                state += "×等待买家确认<br>";
                state += "×买家退款或发货<br>";
                state += "×交易完成<br>";
                state += "<div align=center><input type=submit value='修   改'></div>";
            }
            else if (Convert.ToInt32(dimgrow["yx_orderstart"]) == 2)
            {
                state += "√等待买家付款<br><div style='color:#ff6600;font-size:14px'>";
                // At status 2 only usertype 1 gets the box that moves the order to 3.
                if (usertype == 1)
                {
                    state += "<input type=checkbox name=start value=3>×等待卖家发货<br>";
                }
                else
                {
                    state += "×等待卖家发货<br>";
                }
                state += "</div>×等待买家确认<br>";
                state += "×买家退款或发货<br>";
                state += "×交易完成<br>";
                state += "<div align=center><input type=submit value='修   改'></div>";
            }
            else if (Convert.ToInt32(dimgrow["yx_orderstart"]) == 3)
            {
                state += "√等待买家付款<br>";
                state += "√等待卖家发货<br><div style='color:#ff6600;font-size:14px'>";
                if (usertype == 1)
                {
                    state += "×等待买家确认<br>";
                }
                else
                {
                    // At status 3 only usertype 0 gets the box that moves the order to 4.
                    state += "<input type=checkbox name=start value=4>×等待买家确认<br>";
                }
                state += "</div>×买家退款或发货<br>";
                state += "×交易完成<br>";
                state += "<div align=center><input type=submit value='修   改'></div>";
            }
            else if (Convert.ToInt32(dimgrow["yx_orderstart"]) == 4)
            {
                state += "√等待买家付款<br>";
                state += "√等待卖家发货<br>";
                state += "√等待买家确认<br><div style='color:#ff6600;font-size:14px'>";
                // At status 4 both sides get the box that moves the order to 5. Statuses 1 and 5
                // offer no box.
                state += "<input type=checkbox name=start value=5>×买家退款或发货</div><br>";
                state += "×交易完成<br>";
                state += "<div align=center><input type=submit value='修   改'></div>";
            }
            else if (Convert.ToInt32(dimgrow["yx_orderstart"]) == 5)
            {
                state += "√等待买家付款<br>";
                state += "√等待卖家发货<br>";
                state += "√等待买家确认<br>";
                state += "√买家退款或发货<br>";
                state += "<div style='color:#ff6600;font-size:14px'>√交易完成</div><br>";
                state += "<div align=center><input type=submit value='修   改'></div>";
            }
            else
            {
                // Any other status writes "error" straight to the response, ahead of the template
                // output written at the end.
                Response.Write("error");
            }

            // These hidden fields send back the order id, the viewer side and action=savestart, so
            // that a submit reaches the savestart branch above.
            state = state + "<input type=hidden name=YX_ID value=" + order_id + "><input type=hidden name=usertype value=" + usertype + "><input type=hidden name=action value=savestart></td></tr>";
            if (Convert.ToInt32(dimgrow["yx_orderstart"]) == 1)
            {
                // The close link, which uses the close action, is offered only while the status is
                // 1.
                state = state + "<tr><td><a href=Pay_state_info.aspx?YX_ID=" + order_id + "&action=close>关闭交易</a></td></tr>";
            }
            state += "</form>";
        }
        else
        {
            ChangeHope.ChangeHope_fc.Show_Msg("参数错误");
            Response.End();
        }

        string strUserInfo = "";
        StringBuilder builder = new StringBuilder();
        ChangeHope_CMS hopeCMS = new ChangeHope_CMS();
        ArticleCMS cmsPage = new ArticleCMS();
        // The template stored under the key "Pay_state_info" for the current template id is
        // loaded. It then goes through the tag passes of both CMS objects before the page's own
        // placeholders are replaced.
        strUserInfo = hopeCMS.GetMob("Pay_state_info", hopeCMS.TemplateID());

        strUserInfo = cmsPage.GetUserTag(strUserInfo);
        strUserInfo = cmsPage.ReplaceHtmlTag(strUserInfo);

        strUserInfo = hopeCMS.GetUserTag(strUserInfo);
        strUserInfo = hopeCMS.ReplaceHtmlTag(strUserInfo);
        strUserInfo = hopeCMS.GetStaticTag(strUserInfo);
        strUserInfo = strUserInfo.Replace("{$YX_OrderInfo$}", sbConetnt.ToString());
        strUserInfo = strUserInfo.Replace("{$YX_czts$}", state);
        builder.Append(strUserInfo);
        // The skin placeholder is replaced last, so it is also filled inside any text the earlier
        // steps inserted.
        builder.Replace("{$Hope_Skin$}", hopeCMS.SitSkinName());
        Exsql.Close();
        Response.Write(builder.ToString());
    }
    public string jyfs()
    {
        // The payment type is read from the product linked to the order through a subquery on the
        // order id.
        int ptype = Exsql.YX_Execint("select yx_jyfs from yx_product where yx_id=(select yx_proid from yx_orderform where yx_id=" + order_id + ")");
        String select = "";
        if (ptype == 1)
        { select += "款到发货"; }
        else if (ptype == 2)
        { select += "货到付款"; }
        else if (ptype == 3)
        { select += "见商品详情描述"; }
        else
        {
            // Any value other than 1, 2 or 3 falls through to the Alipay label.
            select += "支付宝支付";
        }
        return select;

    }
    public string zxzf(int proid)
    {
        String SqlMa = "select yx_jyfs from yx_product where yx_id=" + proid + "";
        int zfType = 0;
        SqlDataReader dr = Exsql.Re_dr(SqlMa);
        // If the product has no row, zfType stays 0 and the warning branch is used.
        if (dr.Read())
            zfType = Convert.ToInt32(dr[0]);
        string state = "";
        // Only payment type 4 gets a link to StandardPay.aspx carrying the order and product ids.
        // Every other type gets a risk warning that recommends Alipay.
        if (zfType == 4)
        {
            state += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../StandardPay.aspx?yx_id=" + order_id + "&YX_proID=" + product_id + " target=_blank>现在去支付</a></div></td></tr>";
        }
        else
        {
            state += "<tr><td bgcolor=#FFFFFF><img src=../images/warning_mini.jpg>提醒：网络交易有风险，推荐您使用支付宝进行交易！</td></tr>";
        }
        return state;
    }

    public string userinfo(int yx_userid)
    {
        ChangeHope_CMS hopecms = new ChangeHope_CMS();
        string Yx_userinfoSql = "select yx_user,yx_userqq from yx_userinfo where yx_userid=" + yx_userid + "";
        SqlDataReader dr = Exsql.Re_dr(Yx_userinfoSql);
        string useringo = "";
        // The result has the form "name(qq)". If no user row is found, an empty string is
        // returned.
        if (dr.Read())
        {
            useringo += dr["yx_user"].ToString();
            useringo = useringo + "(" + dr["yx_userqq"].ToString() + ")";
            // The QQ widget markup is added only for a non-empty value, and Convert.ToInt32 throws
            // if that value is not numeric.
            if (dr["yx_userqq"].ToString() != null && dr["yx_userqq"].ToString() != "")
                useringo = useringo + hopecms.dis_userQQ(Convert.ToInt32(dr["yx_userqq"]));
        }
        return useringo;
    }
}
