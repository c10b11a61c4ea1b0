/*
 * Pages rows from YX_jppro with yx_ok=1, yx_paimaizt=1, an end date already passed and YX_reuserid
 * equal to top_vip1.user_id into dg1 through Pager.Paging and WebPager1. Binding helpers give the
 * days left from a start time, an orange label for gm 1, and for each row either the top bid
 * amount or a lead/out state. YX_OrderStart and tj run their own queries through the shared
 * Exc_sql.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ChangeHope;
using Standny.WebControls;
using System.Web.Configuration;


public partial class VipUser_buyover_commodity : System.Web.UI.Page
{
    ChangeHope.YX_sql Exc_sql = new ChangeHope.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            manage_band();
        }
    }
    private void manage_band()
    {
        try
        {
            string key = "";
            string table = "YX_jppro";
            string Fields = "";
            int fieldtype = 1;
            // The end-date test makes this list show only rows whose yx_enddate is before the
            // server's current time.
            string strWhere = " yx_ok=1 and yx_paimaizt=1 and yx_enddate<getdate() and YX_reuserid=" + top_vip1.user_id  +"";
            
            key = "YX_id";
            fieldtype = 1;
            Pager.Paging(dg1, WebPager1, table, key, fieldtype, key, strWhere, WebPager1.PageSize, WebPager1.CurrentPageIndex, Fields);
        }
        catch (Exception e)
        {
            Response.Write(e.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }

    /// <summary>
    /// Adds days to addtime and returns the whole days from now until that point, as text.
    /// TimeSpan.Days truncates toward zero, so 1.9 days remaining gives "1" and a point already
    /// passed gives a negative count.
    /// </summary>
    public string sj(object addtime,int days)
    {
    
        DateTime dt;
        dt = Convert.ToDateTime(addtime);
        DateTime dt_point = dt.AddDays(days);
        DateTime now = System.DateTime.Now;
        return Convert.ToString(dt_point.Subtract(now).Days);
    
    }
    
    public string gmfs(int gm)
    {
        if (gm == 1)
        {

            return "&nbsp;&nbsp;&nbsp;<font color=#ff6600>拍卖</font>";
        }
        else
        {
            return "";
        }
    }
    /// <summary>
    /// Reads the highest yx_reusercj among YX_jppro rows whose yx_proid equals yx_id. With zt 0 it
    /// returns that amount. Otherwise it compares the amount with yx_price: for example, a top bid
    /// of 120 against 100 yields the first label, and 100 against 100 yields the second.
    /// </summary>
    public string YX_OrderStart(int yx_id,double yx_price,int zt)
    {
        string sql = "select top 1 yx_reusercj from YX_jppro where yx_proid=" + yx_id + "  order by yx_reusercj desc ";
        double SumPrice = Convert.ToDouble(Exc_sql.YX_GetObj(sql));
        string strSart = "";
        if (zt == 0)
        {
            strSart = SumPrice.ToString();
        }
        else
        {
            if (SumPrice > yx_price)
            {
                strSart = "出局";
            }
            else
            {
                strSart = "领先";
            }
        }
        return strSart;
    }
    protected void WebPager1_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
    {
        // Sets the index first because manage_band pages from CurrentPageIndex.
        WebPager1.CurrentPageIndex = e.NewPageIndex;
        manage_band();
    }
    /// <summary>
    /// Counts every row with YX_paimaizt=1 for this user, without the grid's yx_ok and end-date
    /// conditions. The figure can therefore be larger than the number of rows listed.
    /// </summary>
    public int tj()
    {
        string sql = "select count(yx_id) from yx_jppro where YX_paimaizt=1 and yx_reuserid=" + top_vip1.user_id + "";
        return Exc_sql.YX_Execint(sql);
    }
}
