/*
 * Lists order rows from YX_OrderForm whose YX_reuserid equals top_vip1.user_id, narrowed by
 * optional request values for a product-name fragment, a from/to date and an order status, and
 * pages them into dg1 through Pager.Paging and WebPager1. manage_band rebuilds the whole WHERE
 * clause from the request on every call, so the first load, page changes and the search button all
 * query with the same inputs. Button2_Click sets YX_zt to 0 on the products whose comma-separated
 * ids arrive in YX_CH, once IsIdList has checked their format. The remaining public methods return
 * HTML fragments or status text for the page markup to bind.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ChangeHope;
using System.Text.RegularExpressions;
using Standny.WebControls;
using System.Web.Configuration;
public partial class VipUser_bought_commodity : System.Web.UI.Page
{   
    /// <summary>
    /// Shared query helper. manage_band closes its connection in a finally block, and Button2_Click
    /// runs its update through it.
    /// </summary>
    ChangeHope.YX_sql Exc_sql = new ChangeHope.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first request binds here. Postbacks rebind from their own handlers, after they
        // have set the pager index or the filters.
        if (!IsPostBack)
        {
          manage_band();
        }

    }
    private void manage_band()
    {
        try
        {
            string sTitle = "";
            int fr_year = 0;   //开始日期
            int fr_month = 0;  //开始月份
            int fr_day = 0;    //开始天
            int to_year = 0;//结束日期
            int to_month = 0;//结束月份
            int to_day = 0;//结束天
            int start = 0;//状态
            // Each value stays 0 when it is absent, and the filter below treats 0 as "not given".
            // A non-numeric value makes Convert.ToInt32 throw, and the catch then writes the
            // message instead of binding the grid.
            if (Request["fr_year"] != null)
            {
                fr_year = Convert.ToInt32(Request["fr_year"]);
            }
            if (Request["fr_month"] != null)
            {
                fr_month = Convert.ToInt32(Request["fr_month"]);
            }
            if (Request["fr_day"] != null)
            {
                fr_day = Convert.ToInt32(Request["fr_day"]);
            }
            if (Request["to_year"] != null)
            {
                to_year = Convert.ToInt32(Request["to_year"]);
            }
            if (Request["to_month"] != null)
            {
                to_month = Convert.ToInt32(Request["to_month"]);
            }
            if (Request["to_day"] != null)
            {
                to_day = Convert.ToInt32(Request["to_day"]);
            }
            if (Request["start"] != null)
            {
                start = Convert.ToInt32(Request["start"]);
            }
            if (Request["sTitle"] != null && Request["sTitle"] != "")
            {
                sTitle = Server.UrlDecode(Request["sTitle"]);
            }
            // Echoes the decoded search text, HTML-encoded, into the response ahead of the page
            // output.
            Response.Write(Server.HtmlEncode(sTitle));
            string key = "";
            string table = "YX_OrderForm";
            string Fields = "YX_ID,YX_Proid,YX_ProName,YX_userid,YX_reuserid,YX_SumPrice,YX_OrderStart,YX_OrderDate";
            int fieldtype = 1;
            // Every later filter is appended with " and ", so this owner condition applies to
            // every listing.
            string strWhere = "YX_reuserid=" + top_vip1.user_id + "";
            
            if (sTitle != "")
            {
                strWhere += " and YX_ProName like '%" + sTitle.Replace("'", "''") + "%'";
            }
            // Dates are compared as yyyymmdd integers. With fr_year=2023, fr_month=5 and fr_day=7
            // the bound is 20230507. A missing month or day adds 0, so a year alone gives 20230000
            // and the range starts at the first day of that year. Without a year, only
            // month*100+day is compared, so the bound recurs in every year.
            if (fr_year != 0)
            {
                strWhere += " and year(yx_orderdate)*10000+month(yx_orderdate)*100+day(yx_orderdate)>=" + (fr_year * 10000 + fr_month * 100 + fr_day);
            }
            else if (fr_month != 0)
            {
                strWhere += " and month(yx_orderdate)*100+day(yx_orderdate)>=" + (fr_month * 100 + fr_day);
            }
            else if (fr_day != 0)
            {
                strWhere += " and day(yx_orderdate)>=" + fr_day;
            }
            if (to_year != 0)
            {
                // For the upper bound a missing month counts as 12 and a missing day as 31. So
                // to_year=2023 alone gives 20231231, and to_month=2 without a day gives 231, which
                // covers every real day of February.
                strWhere += " and year(yx_orderdate)*10000+month(yx_orderdate)*100+day(yx_orderdate)<=" + (to_year * 10000 + (to_month == 0 ? 12 : to_month) * 100 + (to_day == 0 ? 31 : to_day));
            }
            else if (to_month != 0)
            {
                strWhere += " and month(yx_orderdate)*100+day(yx_orderdate)<=" + (to_month * 100 + (to_day == 0 ? 31 : to_day));
            }
            else if (to_day != 0)
            {
                strWhere += " and day(yx_orderdate)<=" + to_day;
            }
            // A status of 0 adds no status condition.
            if (start != 0)
            {
                strWhere += " and yx_orderstart=" + start;
            }
            key = "YX_ID";
            fieldtype = 1;
            // The pager reads page size and the current index from WebPager1 and binds the
            // resulting page into dg1. YX_ID is passed for both key arguments.
            Pager.Paging(dg1, WebPager1, table, key, fieldtype, key, strWhere, WebPager1.PageSize, WebPager1.CurrentPageIndex, Fields);
        }
        catch (Exception e)
        {
            Response.Write(e.Message);
        }
        finally
        {
            // The connection is closed even when building or paging the query threw.
            Exc_sql.Close();
        }
    }
    
    protected void Button2_Click(object sender, EventArgs e)
    {
        // Response.End stops the page here when no checked ids were posted.
        if (Request["YX_CH"] == null)
        {
            ChangeHope_fc.Show_Msg("请选择要操作的商品");
            Response.End();
        }
        string ids = Request["YX_CH"];
        // Only digits separated by commas, with optional whitespace, get past this check. The
        // string is then placed into the IN (...) list exactly as posted.
        if (ids == null || !IsIdList(ids))
        {
            ChangeHope_fc.Show_Msg("参数错误");
            return;
        }

        // The yx_userid condition limits the update to rows owned by top_vip1.user_id. Listed ids
        // belonging to anyone else are left unchanged.
        string sql = "update yx_product set YX_zt=0 where yx_id in (" + ids + ") and yx_userid=" + top_vip1.user_id + "";
        try
        {
            Exc_sql.YX_ExecSql(sql);
            ChangeHope_fc.Show_Msg2("设置成功");
        }
        catch 
        {
            ChangeHope_fc.Show_Msg("参数错误");
        }
    }
    private static bool IsIdList(string ids)
    {
        // For example, "3, 17,42" matches, while "", "3,", "3;4" and "-1" do not.
        return Regex.IsMatch(ids, @"^\s*\d+\s*(,\s*\d+\s*)*$");
    }
    /// <summary>
    /// Builds a 60x60 img tag from the url as given, falling back to ../images/nopic.gif when url
    /// is null.
    /// </summary>
    public string dispic(object url)
    {
        if (url == null)
        {
            return "<img src=../images/nopic.gif width=60 height=60>";
        }
        else
        {
            return "<img src=" + url.ToString() + "  width=60 height=60>";
        }
    }
    /// <summary>
    /// Returns an orange label when gm is 1 and an empty string for any other value.
    /// </summary>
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
    /// Maps order statuses 1 to 6 to display text. Any other value, 0 included, gets the same text
    /// as status 1.
    /// </summary>
    public string YX_OrderStart(int start)
    {
        string strSart = "";
        if (start == 1)
        {
            strSart = "等待买家付款";
        
        }else if (start == 2){
            strSart = "等待卖家发货";
        
        }else if ( start == 3 ){
            strSart = "等待买家确认";
        
        }else if( start == 4){
            strSart = "买家退款或发货";
        
        }else if( start == 5){
            strSart = "交易完成";
        
        }else if (start == 6){
            strSart = "交易关闭";
        }
        else
        {
            strSart = "等待买家付款";
        }
        return strSart;
    }
    /// <summary>
    /// Builds a select named fr_year listing the current year Y, then Y-1 and Y-2, newest first.
    /// </summary>
    public string fr_year()
    {
        string aa = "<select name=fr_year>";
        int a = System.DateTime.Now.Year;
        int num = 0;
        for (int i = 0; i < 3; i++)//输出三个年份的数据
        {
            num = a - i;
            aa += "<option value=" + num + ">" + num + "</option>";
        }
        aa += "</select>";
        return aa;
    }
    /// <summary>
    /// Same three-year list, but named to_year so it feeds the upper date bound.
    /// </summary>
    public string fr_year2()
    {
        string aa = "<select name=to_year>";
        int a = System.DateTime.Now.Year;
        int num = 0;
        for (int i = 0; i < 3; i++)//输出三个年份的数据
        {
            num = a - i;
            aa += "<option value=" + num + ">" + num + "</option>";
        }
        aa += "</select>";
        return aa;
    }
    protected void WebPager1_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
    {
        // The new index is stored before rebinding because manage_band reads CurrentPageIndex when
        // it pages.
        WebPager1.CurrentPageIndex = e.NewPageIndex;
        manage_band();
    }
    /// <summary>
    /// Rebinds from page 1 onward of whatever filters the current request carries.
    /// </summary>
    protected void Button2_Click1(object sender, EventArgs e)
    {
        manage_band();
    }
}
