/*
 * Lists orders in YX_OrderForm whose YX_userid is the logged-in user, filtered by product name,
 * date range and order status from request values, and pages them with Standny's Pager. The grid
 * is bound on the first request, on page change and by Button2_Click1. Button2_Click instead sets
 * YX_zt to 0 on the user's checked products, which returns them to the selling list. Public
 * helpers format images, status text, year drop-downs and a script that highlights a status link.
 * manage_band closes the shared Exc_sql in its finally block.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class VipUser_sold_commodity : System.Web.UI.Page
{
    ChangeHope.YX_sql Exc_sql = new ChangeHope.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {


        // Postbacks do not rebind here. Button2_Click1 or a page change must do it.
        if (!IsPostBack)
        {
            manage_band();
        }
    }


    //序绑定数据
    private void manage_band()
    {
        try
        {       
            string sTitle = "";
            int fr_year ;
            int fr_month ;
            int fr_day ;
            int to_year ;
            int to_month ;
            int to_day ;
            int start ;


            fr_year = 0;
            fr_month = 0;
            fr_day = 0;
            to_year = 0;
            to_month = 0;
            to_day = 0;
            start = 0;

            // Each date part defaults to 0 when absent. An empty or non-numeric value makes
            // Convert.ToInt32 throw, and the catch below writes the message.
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

            // A posted start value takes precedence over one in the query string.
            if (Request.Form["start"] != null)
            {
                start = Convert.ToInt32(Request.Form["start"]);
            }
            else if (Request["start"] != null)
            {
                start = Convert.ToInt32(Request["start"]);
            }
            if (Request["sTitle"] != null && Request["sTitle"] != "")
            {
                sTitle = Server.UrlDecode(Request["sTitle"]);

            }
            Response.Write(Server.HtmlEncode(sTitle));
            string orderfield = "";
            string viewTable;
            string showField;
            int iorder;
            viewTable = "YX_OrderForm";
            showField ="YX_ID,YX_Proid,YX_ProName,YX_userid,YX_reuserid,YX_SumPrice,YX_OrderStart,YX_OrderDate";
            iorder = 1;
            string CH = "YX_userid=" + top_vip1.user_id;
            
            if (sTitle != "")
            {
                // Single quotes in the decoded search text are doubled before it goes inside the
                // LIKE pattern.
                CH += " and YX_ProName like '%" + sTitle.Replace("'", "''") + "%'";
            }

            if (fr_month != 0)
            {
                // Dates are compared as year*10000+month*100+day, so month 5, day 9 of year Y
                // compares as Y0509. A day of 0 includes the whole start month. Without a month,
                // only the day of month is compared.
                CH = CH + " and year(yx_orderdate)*10000+month(yx_orderdate)*100+day(yx_orderdate)>=" + (fr_year * 10000 + fr_month * 100 + fr_day);
            }

            else if (fr_day != 0)
            {
                CH = CH + " and day(yx_orderdate)>=" + fr_day;
            }


            if (to_month != 0)
            {
                // A missing end day counts as 31, so the whole end month is included.
                CH = CH + " and year(yx_orderdate)*10000+month(yx_orderdate)*100+day(yx_orderdate)<=" + (to_year * 10000 + to_month * 100 + (to_day == 0 ? 31 : to_day));
            }

            else if (to_day != 0)
            {
                CH = CH + " and day(yx_orderdate)<=" + to_day;
            }


            if (start != 0)
            {
                // start matches the status codes that YX_OrderStart maps to text. A start of 0
                // skips the status filter.
                CH = CH + " and yx_orderstart=" + start;
            }

            orderfield = "YX_id";
            iorder = 1;//为1是升序

            Standny.WebControls.Pager.Paging(dg1, WebPager1, viewTable, orderfield, iorder, orderfield, CH, WebPager1.PageSize, WebPager1.CurrentPageIndex, showField);
        }
        catch (Exception err)
        {
            Response.Write(err.Message);
        }
        finally
        {
            Exc_sql.Close();
        }

    }

    /// <summary>
    /// Same id cleaning as on the selling page: comma-split, trimmed, integer-only. For example,
    /// "4,a, 9" gives "4,9".
    /// </summary>
    private static string SafeIdList(string ids)
    {
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        if (ids != null)
        {
            foreach (string s in ids.Split(','))
            {
                int id;
                if (int.TryParse(s.Trim(), out id))
                {
                    list.Add(id.ToString());
                }
            }
        }
        return string.Join(",", list.ToArray());
    }

    //批量上架
    protected void Button2_Click(object sender, EventArgs e)
    {

        if (Request["YX_CH"] == null)
        {
            ChangeHope.ChangeHope_fc.Show_Msg("请选择要操作的商品");
            Response.End();

        }

        string checkid;
        string strexesql;
        checkid = SafeIdList(Request["YX_CH"]);
        // Setting YX_zt to 0 makes the products eligible for the selling page's list again.
        strexesql = "update yx_product set YX_zt=0 where yx_id in (" + checkid + ") and yx_userid=" + top_vip1.user_id + "";


       

        try
        {
            Exc_sql.YX_ExecSql(strexesql);

             ChangeHope.ChangeHope_fc.Show_Msg2("设置成功");

 

        }
        catch
        {
            ChangeHope.ChangeHope_fc.Show_Msg("参数错误");
        }
    }
    /// <summary>
    /// Only null gets the placeholder. Any other value is put into src as given, with no "../"
    /// prefix.
    /// </summary>
    public string dispic(object url)
    {
        if (url == null)
        {
            return "<img src=../images/nopic.gif width=60 height=60>";
        }
        else
        {
            return "<img src=" + url + "  width=60 height=60>";
        }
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
    /// Maps status codes 1 to 6 to their text. Any other value, including 0, gets the same text as
    /// 1.
    /// </summary>
    public string YX_OrderStart(int start)
    {

        string ztorder = "";
        if (start == 1)
        {
            ztorder = "等待买家付款";
        }
        else if (start == 2)
        {
            ztorder = "等待卖家发货";
        }
        else if (start == 3)
        {
            ztorder = "等待买家确认";
        }
        else if (start == 4)
        {
            ztorder = "买家退款或发货";
        }
        else if (start == 5)
        {
            ztorder = "交易完成";
        }
        else if (start == 6)
        {
            ztorder = "交易关闭";
        }
        else
        { ztorder = "等待买家付款"; }
        
        return ztorder;
    }

    /// <summary>
    /// Emits the current year and the two before it, newest first, as options of fr_year.
    /// </summary>
    public string fr_year()
    {
       string strs;
       strs = "<select name=fr_year>";
       int year = System.DateTime.Now.Year;

       int a = 0;
       for (int i = 0; i < 3; i++)
       {
         a = year - i;
         strs = strs + "<option value=" + a + ">" + a + "</option>";
         
       }
       
       strs = strs +"</select>";

  
        return strs;

    }

    /// <summary>
    /// Same three years as fr_year, but the select is named to_year for the end of the range.
    /// </summary>
    public string fr_year2()
    {

        string strs;
        strs = "<select name=to_year>";
        int year =System.DateTime.Now.Year;

        int a = 0;
        for (int i = 0; i < 3; i++)
        {
            a = year - i;
            strs = strs + "<option value=" + a + ">" + a + "</option>";

        }

        strs = strs + "</select>";


        return strs;

    }
    /// <summary>
    /// Writes a script that sets class 's' on sellLink3 to sellLink6 for start values 1 to 4. Other
    /// values write nothing, and a non-numeric start throws.
    /// </summary>
    public void startztdd()
    { 
        
        int start;
        if (Request["start"] != null)
        {
            start = Convert.ToInt32(Request["start"]);
            if (start == 1)
            {
                Response.Write("<script language=javascript>document.getElementById('sellLink3').className='s';</script>");
                return;
            }
            else if (start == 2)
            {
                Response.Write("<script language=javascript>document.getElementById('sellLink4').className='s';</script>");
                return;
            }
            else if (start == 3)
            {
                Response.Write("<script language=javascript>document.getElementById('sellLink5').className='s';</script>");
                return;
            }
            else if (start == 4)
            {
                Response.Write("<script language=javascript>document.getElementById('sellLink6').className='s';</script>");
                return;
            }
        }
    }
    protected void WebPager1_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
    {
        // The index must be set before manage_band, because the pager reads CurrentPageIndex when
        // binding.
        WebPager1.CurrentPageIndex = e.NewPageIndex;
        manage_band();
    }
    protected void Button2_Click1(object sender, EventArgs e)
    {
        // Rebinds using the filters in the current request, which postbacks otherwise skip.
        manage_band();
      
    }
}
