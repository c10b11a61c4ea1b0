/*
 * Renders a member's order detail page. On the first request with type=1 and an id, it loads the
 * order-search template, runs it through the CMS tag passes, fills its placeholders from the order
 * row and its item rows, and writes the result straight to the response. BindDate must run before
 * the placeholder replacements, because it fills the t fields they read. OderShowBind then opens
 * the shared connection again, since BindDate closes it when done. The order query matches on the
 * session user as well as the order id, so another user's order number finds no row.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ChangeHope;

public partial class VipUser_Yx_OderSearch : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks, and requests without type=1 and an id, produce no output from this method.
        if (!Page.IsPostBack)
        {
            if (Request.QueryString["type"] == "1" && Request.QueryString["id"] != null)
            {
                string stradminfo = "";
                StringBuilder builder = new StringBuilder();

                ChangeHope_CMS hopeCMS = new ChangeHope_CMS();
                stradminfo = hopeCMS.GetMob("Yx_OrderSearch", hopeCMS.TemplateID());

                stradminfo = hopeCMS.GetUserTag(stradminfo);
                stradminfo = hopeCMS.ReplaceHtmlTag(stradminfo);
                stradminfo = hopeCMS.GetStaticTag(stradminfo);

              
                stradminfo = hopeCMS.GetStaticTag(stradminfo);
              
                builder.Append(stradminfo);

                // Session["username"] must be set, or ToString throws here.
                BindDate(Session["username"].ToString(), Request.QueryString["id"]);
                builder.Replace("{$Hope_SiteUserOrderID$}", this.t1);
                builder.Replace("{$Hope_SiteUserOrderIDTime$}", this.t2);
                builder.Replace("{$Hope_SiteUser$}", this.t3);
                builder.Replace("{$Hope_SiteProSHR$}", this.t6);
                builder.Replace("{$Hope_SiteProShrEmail$}", this.t4);
                builder.Replace("{$Hope_SiteProShrTel$}", this.t5);
                builder.Replace("{$Hope_SiteProAddr$}", this.t7);
                builder.Replace("{$Hope_SiteProCode$}", this.t8);
                builder.Replace("{$Hope_SiteProVoit$}", this.t9);
                builder.Replace("{$Hope_SiteProMany$}", this.t10);
                // The item table is built after the order fields are read, and an order with no
                // items still gets the header row.
                builder.Replace("{$Hope_SiteOrderPro$}", OderShowBind(Request.QueryString["id"]));
                builder.Replace("{$Hope_Skin$}", hopeCMS.SitSkinName());

                Response.Write(builder.ToString());
                
            }
        }

    }
    private YX_sql Exc_sql = new YX_sql();
    /// <summary>
    /// All fields start empty, so when no order row is found the placeholders are replaced with
    /// empty text.
    /// </summary>
    public string t1 = "";
    public string t2 = "";
    public string t3 = "";
    public string t4 = "";
    public string t5 = "";
    public string t6 = "";
    public string t7 = "";
    public string t8 = "";
    public string t9 = "";
    public string t10 = "";
    public string t11 = "";
    /// <summary>
    /// Reads one order for the given user and id into the t fields. A failure to open the
    /// connection is only written to the response, and the method goes on.
    /// </summary>
    private void BindDate(string orderUser, string orderId)
    {
        try
        {
            Exc_sql.Open();
        }
        catch (Exception err)
        {
            Response.Write("打开数据库是出错！" + err.Message);
        }

        System.Data.SqlClient.SqlDataReader reader = null;
        string sql = "Select * From YX_OrderForm where YX_OrderUser=@orderUser and YX_OrderFormID=@orderFormId";
        System.Data.SqlClient.SqlCommand orderCommand = new System.Data.SqlClient.SqlCommand(sql, Exc_sql.con);
        orderCommand.Parameters.AddWithValue("@orderUser", orderUser);
        orderCommand.Parameters.AddWithValue("@orderFormId", orderId);
        reader = orderCommand.ExecuteReader();
        try
        {            
            if (reader.Read())
            {
                t1 = reader["YX_OrderFormID"].ToString(); 
                t2 = reader["YX_OrderDate"].ToString();
                t3 = reader["YX_OrderUser"].ToString();
                t4 = reader["YX_RGoodsEmail"].ToString();
                t5 = reader["YX_RGoodsTel"].ToString();
                t6 = reader["YX_RGoodsUser"].ToString();
                t7 = reader["YX_RGoodsAddr"].ToString();
                t8 = reader["YX_RGoodsCode"].ToString();
                t9 = reader["YX_RGoodsFY"].ToString();
                // Totals are formatted to two decimals, so 12.5 becomes "12.50". A null total
                // throws, the catch below reports it, and any later field stays empty.
                t10 = Convert.ToDouble(reader["YX_SumPrice"]).ToString("0.00");
                t11 = Convert.ToDouble(reader["YX_SumWB"]).ToString("0.00");
            }
            else
            {
                ChangeHope_fc.Show_Msg("无此订单号，可能以被删除");
            }
        }
        catch (Exception err) when (!(err is System.Threading.ThreadAbortException))
        {

            Response.Write("查询具体的订单信息(按照订单号)数据读取时出错！" + err.Message);
        }
        finally
        {
            // The reader and the connection are closed on every path through the try. That
            // includes the ThreadAbortException, which the filter above lets pass instead of
            // reporting it.
            reader.Close();
            Exc_sql.Close();
        }
    }
    protected string OderShowBind(string orderId)
    {
        string t = "";
        string strTab = "<table width='100%'> <tr><td height='25' align='center' bgcolor='#6699FF'><span style='color:#ffffff'>商品编码</span></td><td align='center' bgcolor='#6699FF'><span  style='color:#ffffff'>商品名称</span></td><td align='center' bgcolor='#6699FF'><span  style='color:#ffffff'>订购数量</span></td><td align='center' bgcolor='#6699FF'><span  style='color:#ffffff'>市场单价</span></td><td align='center' bgcolor='#6699FF'><span  style='color:#ffffff'>商城单价</span></td></tr>";
        try
        {
            Exc_sql.Open();
        }
        catch (Exception err)
        {
            Response.Write("数据库连接失败！" + err.Message);
        }
        string sql = "SELECT * FROM YX_Shoping WHERE YX_OrderID=@orderId";
        try
        {
            System.Data.SqlClient.SqlCommand itemCommand = new System.Data.SqlClient.SqlCommand(sql, Exc_sql.con);
            itemCommand.Parameters.AddWithValue("@orderId", orderId);
            // The finally below closes the connection itself, because this reader is never closed
            // here.
            System.Data.SqlClient.SqlDataReader itemReader = itemCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
            while (itemReader.Read())
            {
                // Each item adds one row of code, name, quantity, market price and shop price,
                // matching the header columns.
                t = t + "<tr bg><td height='25' align='center' bgcolor='#D9E6FF'>" + itemReader["YX_ProBianMa"].ToString() + "</td><td height='25' align='center' bgcolor='#D9E6FF'>" + itemReader["YX_ProName"].ToString() + "</td><td height='25' align='center' bgcolor='#D9E6FF'>" + itemReader["YX_OrderProNum"].ToString() + "</td><td height='25' align='center' bgcolor='#D9E6FF'>" + itemReader["YX_Price"].ToString() + "</td><td height='25' align='center' bgcolor='#D9E6FF'>" + itemReader["YX_ShopPrice"].ToString() + "</td></tr>";
            }
        }
        catch (Exception err)
        {
            Response.Write("查询具体的订单信息(按照订单号）数据绑定购物信息时出错！<br>" + err.Message);
        }
        finally
        {
            Exc_sql.Close();
        }

       // After an error the table is still closed and keeps any rows read before it.
       strTab = strTab + t;
        strTab = strTab + "</table>";
        return strTab;
    }
    
}
