/*
 * Searches orders by order number or by a date range and writes the matches as HTML tables into
 * Label1. The buttons do not search themselves. Button1_Click and Button2_Click redirect back here
 * with oid, or with did and didend, and Page_Load runs the matching search whenever those values
 * are present. OrderBindno shows at most one order, while OderBinddate lists every order in the
 * range, newest first. The radio list switches between the number panel and the date panel, and
 * two buttons toggle calendars that copy a picked day into the start or end box.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ChangeHope;
using System.Web.Profile;

public partial class Admin_Orderform_Yx_OrderSearch : System.Web.UI.Page
{
    /// <summary>
    /// Opened and closed inside each search.
    /// </summary>
    YX_sql Exsql = new YX_sql();

    /// <summary>
    /// No IsPostBack check: any request whose URL still holds oid or did and didend repeats the
    /// search, and both searches run when all three are present.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["oid"] != null) { OrderBindno( Request.QueryString["oid"]); }
        if (Request.QueryString["did"] != null && Request.QueryString["didend"]!=null) { OderBinddate(Request.QueryString["did"], Request.QueryString["didend"]); }
    }

    protected void OrderBindno(string oid)
    {
        try { Exsql.Open(); }
        catch (Exception ex) { Response.Write("数据库连接失败!" + ex.Message); }
        // The order number is passed as a parameter and matched exactly.
        string sql = "SELECT * FROM YX_OrderForm WHERE  YX_OrderFormID=@oid ORDER BY YX_OrderDate DESC";//构造搜索条件

        SqlCommand cmd = new SqlCommand(sql, Exsql.con);
        cmd.Parameters.AddWithValue("@oid", oid);
        SqlDataReader Sdr = null;
        // Header table; each result row is appended as its own table with the same column widths,
        // so the columns line up.
        string print = "<table border='0' cellpadding='0' cellspacing='0' style='width: 100%' bgcolor=#E7E7E7><tr><td width=100 height=28 align=center>订单编号</td><td width=150 align=center>订单人</td><td width=150  align=center>订单时间</td><td width=100 align=center>订单金额(元)</td><td width=100 align=center>总金额(网币)</td><td width=100 align=center>订单状况</td><td width=100 align=center>操作</td></tr></table>";


        try
        {
            Sdr = cmd.ExecuteReader();
            // Only the first row is used, so when several orders share one number just the newest
            // is shown.
            if (Sdr.Read())
            {   
                print += "<table border='0' cellpadding='0' cellspacing='0' style='width: 100%' bgcolor=#F5F5F5><tr><td width=100 height=25 align=center>" + HttpUtility.HtmlEncode(Sdr["YX_OrderFormID"].ToString()) + "</td><td width=150 align=center>" + HttpUtility.HtmlEncode(Sdr["YX_OrderUser"].ToString()) + "</td><td width=150 align=center>" + Sdr["YX_OrderDate"] + "</td><td width=100 align=center> " + Sdr["YX_SumPrice"].ToString() + "</td><td width=100 align=center> " + Sdr["YX_SumWB"].ToString() + "</td><td width=100 align=center>";
                if (Convert.ToInt32(Sdr["YX_OrderStart"].ToString()) == 1) { print += "<font color=red>已处理</font> "; } else { print += " 未处理"; }
                // The 操作 link opens the order in Yx_OrderForm.aspx in Edit mode by its YX_ID.
                print += "</td><td width=100 align=center><a href='Yx_OrderForm.aspx?YX_FS=Edit&YX_MID=" + Sdr["YX_ID"].ToString() + "'>操作</a></td></tr><tr><td height=1 bgcolor=#cccccc colspan=7></td></tr></table> ";
             
            }
            else
            {
                // With no match the header is replaced too, leaving only the message.
                print = "<b><font color=white>无满足条件的信息结果！</font></b>";
            }
            Label1.Text = print;//返回搜索结果
        }
        catch (Exception ex) { Response.Write("<font color=white>按照订单号查询数据绑定定单信息时出错！</font>" + ex.Message); }
        if (Sdr != null) Sdr.Close();

        Exsql.Close();


    }

    /// <summary>
    /// Lists every order whose date falls from datestart through the whole of the day dateend
    /// (today when the end box was left empty).
    /// </summary>
    protected void OderBinddate(string datestart,string dateend)
    {   DateTime d= dateend == "" ? DateTime.Today : Convert.ToDateTime(dateend);

        // Moves the end bound to midnight after the end day, so orders at any time of day D fall
        // inside BETWEEN as D+1 00:00.
        d=d.Add(TimeSpan.FromDays(1));
        // Convert.ToDateTime and ToShortDateString both follow the current culture, so the end box
        // is read and rewritten in that culture's date format.
        string endbound = d.ToShortDateString();
        try { Exsql.Open(); }

        catch (Exception ex) { Response.Write("数据库连接失败!" + ex.Message); }

        string sql = "SELECT * FROM YX_OrderForm WHERE YX_OrderDate between @datestart and @dateend ORDER BY YX_OrderDate DESC";//构造搜索条件

         SqlCommand cmd = new SqlCommand(sql, Exsql.con);   
         cmd.Parameters.AddWithValue("@datestart", datestart);
         cmd.Parameters.AddWithValue("@dateend", endbound);

        SqlDataReader Sdr = null;

        // Set to "a" once any row is read; still empty after the loop means no match.
        string flag = "";


        string print = "<table border='0' cellpadding='0' cellspacing='0' style='width: 100%' bgcolor=#E7E7E7><tr><td width=100 height=28 align=center>订单编号</td><td width=150 align=center>订单人</td> <td width=150 align=center>订单时间</td><td width=100 align=center>订单金额(元)</td><td width=100 align=center>总金额(网币)</td><td width=100 align=center>订单状况</td><td width=100 align=center>操作</td></tr></table>";
        try
        {
            Sdr= cmd.ExecuteReader();

                while (Sdr.Read())
                {
                    print += "<table border='0' cellpadding='0' cellspacing='0' style='width: 100%' bgcolor=#F5F5F5><tr><td width=100 height=25 align=center>" + HttpUtility.HtmlEncode(Sdr["YX_OrderFormID"].ToString()) + "</td><td width=150 align=center>" + HttpUtility.HtmlEncode(Sdr["YX_OrderUser"].ToString()) + "</td><td width=150 align=center>" + Sdr["YX_OrderDate"] + "</td><td width=100 align=center> " + Sdr["YX_SumPrice"].ToString() + "</td><td width=100 align=center> " + Sdr["YX_SumWB"].ToString() + "</td><td width=100 align=center>";
                    if (Convert.ToInt32(Sdr["YX_OrderStart"].ToString()) == 1) { print += "<font color=red>已处理</font> "; } else { print += " 未处理"; }
                    print += "</td><td width=100 align=center><a href='Yx_OrderForm.aspx?YX_FS=Edit&YX_MID=" + Sdr["YX_ID"].ToString() + "'>操作</a></td></tr><tr><td height=1 bgcolor=#cccccc colspan=7></td></tr></table> ";
                    flag = "a";
                }
                if (flag == "")
                {
                    print = "<b><font color=white>无满足条件的信息结果！</font></b>";
                }

              Label1.Text = print;
           
            
        
        }
        catch (Exception ex) { Response.Write("<font color=white>按照日期查询数据绑定定单信息时出错！</font>" + ex.Message); }
        if (Sdr != null) Sdr.Close();

        Exsql.Close();
    }

    /// <summary>
    /// Same status text as the search rows: 1 gives red 已处理, anything else 未处理.
    /// </summary>
    public string IsR(int num)
    {
        string IsRe="";
        if (num == 1)
        {
           IsRe= "<font color=red>已处理</font>";
        }
        else { IsRe = "未处理"; }


        return IsRe;
    }




    #region 字串清理函数
    /// <summary>
    /// 过滤用户输入的字符串
    /// </summary>
    /// <param name="InputString">原始字符串</param>
    /// <param name="MaxLength">字符最大长度</param>
    /// <returns></returns>
    private  string ClearInputString(string inputstring, int maxlength)
    {
        // Same cleaning as on the payment settings page. Trims, drops double quotes, angle
        // brackets and spaces, then single quotes; null or empty gives an empty string. Example:
        // "12 34'5" becomes "1234'5" in the loop and "12345" after the Replace.
        StringBuilder retval = new StringBuilder();
        if (inputstring != null && inputstring != String.Empty)
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength)
                inputstring = inputstring.Substring(0, maxlength);
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case '"':
                        retval.Append("");
                        break;
                    case '>':
                        retval.Append("");
                        break;
                    case '<':
                        retval.Append("");
                        break;
                    case '=':
                        retval.Append(inputstring[i]);
                        break;
                    case ' ':
                        retval.Append("");
                        break;
                    case '!':
                        retval.Append(inputstring[i]);
                        break;
                    default:
                        retval.Append(inputstring[i]);
                        break;
                }
            }
            retval.Replace("'", "");
        }
        return retval.ToString();
    }
    #endregion


    protected void Button1_Click(object sender, EventArgs e)
    {
        // The cleaned number is put in the URL, where Page_Load picks it up as oid.
        string id =ClearInputString(orderno.Text, orderno.Text.Length);
        orderno.Text = "";
        Response.Redirect("Yx_OrderSearch.aspx?oid=" + id );
    }


    protected void RadioButtonList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Index 0 shows the order-number panel (Panel1) and hides the date panel (Panel2); index 1
        // does the reverse and also hides Calendar1.
        if (RadioButtonList1.SelectedIndex == 0)
        {
            if (Panel1.Visible) { Panel1.Visible = true; } else { Panel1.Visible = true;}
            if (Panel2.Visible) { Panel2.Visible = false; } else { Panel2.Visible = false; }
        }
        if (RadioButtonList1.SelectedIndex == 1)
        {
            if (Panel1.Visible) { Panel1.Visible = false; } else { Panel1.Visible = false; }
            if (Panel2.Visible) { Panel2.Visible = true; } else { Panel2.Visible = true; }
            this.Calendar1.Visible = false;
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        
        string datestart = orderdate.Text;
        string dateend = orderdateend.Text;
        // Dates are passed as typed; an empty didend is treated as today by OderBinddate.
        Response.Redirect("Yx_OrderSearch.aspx?didend=" + dateend + "&did=" + datestart);
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
     // Toggles the start calendar and always hides the end calendar, so at most one is open.
     if (!Calendar1.Visible) { Calendar1.Visible = true; }
     else { Calendar1.Visible = false; }
     if (Calendar2.Visible) { Calendar2.Visible =false; }
     else { Calendar2.Visible = false; }
    }
    protected void Calendar1_SelectionChanged(object sender, EventArgs e)
    {
    // Written in the current culture's short date format, the same format OderBinddate uses for
    // the end bound.
    orderdate.Text = Calendar1.SelectedDate.ToShortDateString();
    }

    protected void Button4_Click(object sender, EventArgs e)
    {
        // Mirror of Button3_Click: toggles the end calendar and always hides the start one.
        if (!Calendar2.Visible) { Calendar2.Visible = true; } else { Calendar2.Visible = false; }
        if (Calendar1.Visible) { Calendar1.Visible = false; } else { Calendar1.Visible = false; }
    }
    protected void Calendar2_SelectionChanged(object sender, EventArgs e)
    {
        // Fills the end box, which Button2_Click sends as didend.
        orderdateend.Text = Calendar2.SelectedDate.ToShortDateString();
    }
}
