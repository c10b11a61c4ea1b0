/*
 * Loads one order with parameterized queries over a single YX_sql connection and fills the public
 * fields for display. A yx_id still at 0 after the read means no order matched, so an error is
 * shown. Otherwise a second query looks up the remittance account whose YX_HKFution equals the
 * payment type. Text values are HTML-encoded before display.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using ChangeHope;

// 订单已保存页（OkOrderSave.aspx）：购物车下单（OrderOk.aspx?flag=SaveOrder）后转到这里，order 为订单编号。
// 显示订单的编号、总金额、付款方式和运费；付款方式是汇款方式（YX_Remittance）时显示它的收款帐户，
// 否则为在线支付，链接到 StandardPay.aspx；另有到会员订单页的链接。
public partial class OkOrderSave : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    public int yx_id;
    public string order = "", sumprice = "", payment = "", postprice = "", account = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        Exsql.Open();
        SqlCommand cmd = new SqlCommand("select YX_ID,YX_OrderFormID,YX_SumPrice,YX_PaymentType,YX_DGoodsPrice from YX_OrderForm where YX_OrderFormID=@order", Exsql.con);
        // A missing order number becomes "", so the parameter is never given null.
        cmd.Parameters.AddWithValue("@order", Request["order"] ?? "");
        SqlDataReader dr = cmd.ExecuteReader();
        if (dr.Read())
        {
            yx_id = Convert.ToInt32(dr["YX_ID"]);
            order = HttpUtility.HtmlEncode(dr["YX_OrderFormID"].ToString());
            // Formatting through double drops trailing zeros, e.g. 120.50 shows as "120.5".
            sumprice = Convert.ToDouble(dr["YX_SumPrice"]).ToString();
            payment = dr["YX_PaymentType"].ToString();
            postprice = dr["YX_DGoodsPrice"].ToString();
        }
        dr.Close();
        if (yx_id == 0)
        {
            Exsql.Close();
            ChangeHope_fc.Show_Msg("参数错误");
            return;
        }
        SqlCommand hk = new SqlCommand("select YX_Username,YX_ZHao,YX_HKContent from YX_Remittance where YX_HKFution=@name", Exsql.con);
        // The lookup uses the raw payment text, so payment is HTML-encoded only afterwards.
        hk.Parameters.AddWithValue("@name", payment);
        dr = hk.ExecuteReader();
        if (dr.Read())
            account = HttpUtility.HtmlEncode("收款人：" + dr["YX_Username"] + "，帐号：" + dr["YX_ZHao"] + "，" + dr["YX_HKContent"]);
        dr.Close();
        Exsql.Close();
        payment = HttpUtility.HtmlEncode(payment);
    }
}
