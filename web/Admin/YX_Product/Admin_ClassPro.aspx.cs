/*
 * Lists the products of one category, filtered by review state, in pages of 20, and applies batch
 * actions to ticked products. Every request runs Page_Load, which turns the flag into one of three
 * queries in bind, loads all matching rows and hands them to datalistbind. That method sets the
 * page labels, the first, previous, next and last links and, on the first load only, the page
 * dropdown. sic repeats the same query but takes the page from that dropdown, and Button2_Click
 * runs one update or delete chosen by DropDownList1 and then redirects back to the list. Exc_sql
 * is shared by bind and Ret_name, and each of them opens and closes it.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class Admin_YX_Product_Admin_ClassPro : System.Web.UI.Page
{
    ChangeHope.YX_sql Exc_sql = new ChangeHope.YX_sql();
    /// <summary>
    /// "flag" wins when both are present; with neither the field is null, which Convert.ToInt16 in
    /// Page_Load turns into 0, the unfiltered list.
    /// </summary>
    public string YX_flag = HttpContext.Current.Request.QueryString["flag"] ?? HttpContext.Current.Request.QueryString["YX_fla"];
    /// <summary>
    /// The pager links carry the category as classroot and the flag as YX_fla. Convert.ToInt16
    /// throws OverflowException for ids above 32767; a missing id gives 0, which matches no category.
    /// </summary>
    public int classid = Convert.ToInt16(HttpContext.Current.Request["YX_MID"] ?? HttpContext.Current.Request["classroot"]);
    public int num;
    private int fla;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on postbacks too, so the list is rebuilt before any button or dropdown handler; a
        // flag outside 0 to 2 matches no case in bind and leaves the SQL text empty.
        bind(Convert.ToInt16(YX_flag));
    }

    /// <summary>
    /// Drops the last character, e.g. "3,7," becomes "3,7"; an empty string makes Substring throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public string cutstr(string str)
    {
        int count = str.Length - 1;
        string NewsStr = "";
        NewsStr = str.Substring(0, count);
        return NewsStr;
    }
    #region 绑定产品列表
    void bind(int flag)
    {
        try
        {
            string strSql = "";
            Exc_sql.Open();
            // The cases differ only in the YX_Veri filter; all sort by YX_ID descending, so the
            // newest products come first.
            switch (flag)
            {
                case 0:
                    //未审核，和已审核的总和
                    strSql = "select * from YX_Product where YX_Class=" + classid + " order by YX_ID desc";
                    break;
                case 1:
                    //指未审核的
                    strSql = "select * from YX_Product where YX_Veri=0 and YX_Class=" + classid + " order by YX_ID desc";
                    break;
                case 2:
                    //指已审核的
                    strSql = "select * from YX_Product where YX_Veri=1 and YX_Class=" + classid + " order by YX_ID desc";
                    break;
            }
            ChangeHope.ChangHope_DB exc = new ChangeHope.ChangHope_DB();
            DataSet dst = exc.Db_ds(strSql, "YX_Prodect");
            dg1.DataSource = datalistbind(dst);
            dg1.DataBind();
        }
        catch (Exception exc)
        {
            // Any error is written into the response and not rethrown, and the grid is then left
            // unbound.
            Response.Write(exc.Message);
        }
        finally
        {
            // Runs whether or not the query failed, so the shared connection is closed either way.
            Exc_sql.Close();
        }
    }
    #endregion
    #region 分页
    /// <summary>
    /// All rows are loaded and PagedDataSource picks the page in memory; iPage is 1-based, so with
    /// 45 rows PageCount is 3, and iPage=2 gives CurrentPageIndex 1, rows 21 to 40 and the label
    /// "2/3". A missing iPage means page 1.
    /// </summary>
    private PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dst.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int CurPage;
        if (Request["iPage"] != null)
        {
            CurPage = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            CurPage = 1;
        }
        pds.CurrentPageIndex = CurPage - 1;
        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pds.PageCount + "页";
        Label2.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页";
        // prev is given a link only when an earlier page exists, and next only when a later page
        // exists.
        if (!pds.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (CurPage - 1) + "&YX_fla=" + YX_flag + "&classroot=" + classid + "";
        }
        // Every link repeats the flag and the category, so the next request runs the same query
        // and only the page number changes.
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1&YX_fla=" + YX_flag + "&classroot=" + classid + "";
        if (!pds.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1) + "&YX_fla=" + YX_flag + "&classroot=" + classid + "";
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount + "&YX_fla=" + YX_flag + "&classroot=" + classid + "";

        // One item per page is added, with text "N页" and value N, and only on the first request,
        // so postbacks do not add the items again.
        if (!IsPostBack)
        {
            for (int i = 1; i < pds.PageCount + 1; i++)
            {
                this.iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        return pds;
    }

    /// <summary>
    /// Rebuilds the same query as bind but reads the page from the iPage dropdown instead of the
    /// query string; here a null flag is mapped to 0 explicitly.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {
        string strSql = "";
        if (YX_flag == null)
        {
            fla = 0;
        }
        else
        {
            fla = Convert.ToInt16(YX_flag);
        }
        switch (fla)
        {
            case 0:
                //未审核，和已审核的总和
                strSql = "select * from YX_Product where YX_Class=" + classid + " order by YX_ID desc";
                break;
            case 1:
                //指未审核的
                strSql = "select * from YX_Product where YX_Veri=0 and YX_Class=" + classid + " order by YX_ID desc";
                break;
            case 2:
                //指已审核的
                strSql = "select * from YX_Product where YX_Veri=1 and YX_Class=" + classid + " order by YX_ID desc";
                break;
        }
        ChangeHope.ChangHope_DB exc = new ChangeHope.ChangHope_DB();
        DataSet dst = exc.Db_ds(strSql, "loginfo");
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dst.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int CurPage;
        if (this.iPage.SelectedValue != null)
        {
            CurPage = Convert.ToInt32(this.iPage.SelectedValue);
        }
        else
        {
            CurPage = 1;
        }
        pds.CurrentPageIndex = CurPage - 1;
        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pds.PageCount + "页";
        Label2.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页";
        if (!pds.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (CurPage - 1) + "&YX_fla=" + YX_flag + "&classroot=" + classid + "";
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1&YX_fla=" + YX_flag + "&classroot=" + classid + "";
        if (!pds.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1) + "&YX_fla=" + YX_flag + "&classroot=" + classid + "";
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount + "&YX_fla=" + YX_flag + "&classroot=" + classid + "";

        if (!IsPostBack)
        {
            for (int i = 1; i < pds.PageCount + 1; i++)
            {
                this.iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        dg1.DataSource = pds;
        dg1.DataBind();
    }
    #endregion
    /// <summary>
    /// Returns YX_ClassName from the first row that Re_dr yields for the id in YX_ProductClass, or
    /// an empty string when there is no row or an error occurs, in which case the message goes to
    /// the response.
    /// </summary>
    public string Ret_name(int YX_ID)
    {
        string str = "";
        try
        {
            Exc_sql.Open();
            SqlDataReader dsr = Exc_sql.Re_dr(YX_ID, "YX_ProductClass");
            if (dsr.Read())
            {
                str = dsr["YX_ClassName"].ToString();
            }
        }
        catch (Exception exc)
        {
            Response.Write(exc.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
        return str;
    }
    /// <summary>
    /// 返回审核状态
    /// </summary>
    /// <param name="bs">审核状态</param>
    /// <param name="str">显示文字</param>
    /// <returns></returns>
    public string Ret_stat(int bs, string str)
    {
        string strs = "";
        // Only 1 gets red; 0 and every other value get grey, and str is inserted as given.
        if (bs == 1)   
        {
            strs = "<span style='color:red'>"+str+"</span>";
        }
        else
        {
            strs = "<span style='color:#cccccc'>" + str + "</span>";
        }
        return strs;
    }
    /// <summary>
    /// Skips header and footer rows, whose ItemIndex is -1. Each event key ends with
    /// "=this.style.backgroundColor", so the rendered text reads
    /// onMouseOver=this.style.backgroundColor="#EDEBEF", which browsers parse as an onMouseOver
    /// handler that sets the row colour.
    /// </summary>
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex == -1)
            return;

        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("style", "cursor:hand");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }

    /// <summary>
    /// Keeps only the comma-separated pieces that parse as int, rewritten by int.ToString, so " 4,
    /// x,12" becomes "4,12"; null, or no numeric piece at all, gives "0", which makes the IN list
    /// (0).
    /// </summary>
    private string SafeIds(string ids)
    {
        if (ids == null)
            return "0";
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        foreach (string s in ids.Split(','))
        {
            int id;
            if (int.TryParse(s.Trim(), out id))
                list.Add(id.ToString());
        }
        if (list.Count == 0)
            return "0";
        return string.Join(",", list.ToArray());
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();
        Exsql.Open();
        // The value is a code string: 0 to 7 and 10 act on the ticked ids, while 8 and 9 act on
        // the whole table.
        string sort = DropDownList1.SelectedValue;
        // Browsers post every ticked YX_CH box under the same name, and Request.Form joins the
        // values with commas, e.g. "12,15".
        string C_id = Request.Form["YX_CH"];
        string sqlstr = "";
        // With no box ticked the form value is null, and only options 8 and 9 act, on every product.
        if (!string.IsNullOrEmpty(C_id))
        {
            C_id = SafeIds(C_id);
            if (sort == "0")      //审核
            {
                sqlstr = "update YX_Product set YX_Veri=1 where YX_ID in (" + C_id + ")";
            }
            else if (sort == "1")   //删除
            {
                sqlstr = "delete from YX_Product where YX_ID in (" + C_id + ")";
            }
            else if (sort == "2")   //加入首页
            {
                sqlstr = "update YX_Product set YX_Sm=1 where YX_ID in (" + C_id + ")";
            }
            else if (sort == "3")   //从首页删除
            {
                sqlstr = "update YX_Product set YX_Sm=0 where YX_ID in (" + C_id + ")";
            }
            else if (sort == "4")   //加入特价
            {
                sqlstr = "update YX_Product set YX_TPrice=1 where YX_ID in (" + C_id + ")";
            }
            else if (sort == "5")   //从特价删除
            {
                sqlstr = "update YX_Product set YX_TPrice=0 where YX_ID in (" + C_id + ")";
            }
            else if (sort == "6")   //加入推荐
            {
                sqlstr = "update YX_Product set YX_Tj=1 where YX_ID in (" + C_id + ")";
            }
            else if (sort == "7")   //从推荐删除
            {
                sqlstr = "update YX_Product set YX_Tj=0 where YX_ID in (" + C_id + ")";
            }
            else if (sort == "10")   //反审核
            {
                sqlstr = "update YX_Product set YX_Veri=0 where YX_ID in (" + C_id + ")";
            }
        }
        else if (sort == "8")  //全部删除
        {
            sqlstr = "delete from YX_Product";
        }
        else if (sort == "9")  //一键审核 
        {
            sqlstr = "update YX_Product set YX_Veri=1";
        }

        // Options 8 and 9 with boxes ticked, and the others with none, leave nothing to run.
        if (sqlstr != "") Exsql.YX_ExecSql(sqlstr);
        // Redirect ends the response by default, so the connection is closed before it.
        Exsql.Close();
        // flag=0 returns to the unfiltered list, and YX_MID is read back into classid on the next
        // request.
        Response.Redirect("Admin_ClassPro.aspx?flag=0&YX_MID=" + classid + "");
    }
}
