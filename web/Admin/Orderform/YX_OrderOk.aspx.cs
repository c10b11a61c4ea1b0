/*
 * Lists orders with YX_Ok=1 and YX_OrderStart=1 in the dg1 grid, twenty per page, and lets an
 * admin change or delete checked orders in bulk. On first load, bind takes the page number from
 * the iPage request value. datalistbind then wraps the rows in a PagedDataSource, sets the page
 * labels and links, and fills the iPage drop-down once. sic repeats the same paging when a page is
 * picked from that drop-down. Button2_Click applies the action chosen in DropDownList1 to the ids
 * posted in YX_CH.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ChangeHope;
using System.Web.Profile;

public partial class Admin_Orderform_YX_OrderOk : System.Web.UI.Page
{
    YX_sql Exc_sql = new YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            bind();
        }
    }

    private void bind()
    {
        try
        {
            // The dataset comes from ChangHope_DB; Exc_sql is opened here and closed in finally.
            Exc_sql.Open();
            string sql = "select * from YX_OrderForm where YX_Ok=1 and YX_OrderStart=1 order by YX_OrderDate desc";//构造查询语句
            ChangeHope.ChangHope_DB Operate_db = new ChangeHope.ChangHope_DB();
            DataSet Show_ds = Operate_db.Db_ds(sql, "YX_Prodect");//得到数据集
            dg1.DataSource = datalistbind(Show_ds);//绑定DataGrid数据
            dg1.DataBind();//渲染控件
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    /// <summary>
    /// With 45 rows and iPage=2, PageCount is 3, CurrentPageIndex becomes 1, the grid shows rows 21
    /// to 40 and Label1 reads page 2/3. Without iPage the first page is shown. A non-numeric iPage
    /// makes Convert.ToInt32 throw, which bind catches and writes out.
    /// </summary>
    private PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dst.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int CurPage;
        if (Request["iPage"] != null)
            CurPage = Convert.ToInt32(Request["iPage"]);
        else
            CurPage = 1;
        pds.CurrentPageIndex = CurPage - 1;
        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pds.PageCount + "页";
        Label2.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页";
        // prev and next get a URL only when such a page exists; start and max always point to the
        // first and last page.
        if (!pds.IsFirstPage)
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (CurPage - 1);
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (!pds.IsLastPage)
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1);
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount;
        // Filled only on first load, because the drop-down's items are kept in view state across
        // postbacks.
        if (!IsPostBack)
        {
            for (int i = 1; i < pds.PageCount + 1; i++)
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
        }
        return pds;
    }

    /// <summary>
    /// Drop-down handler: rebuilds the same paged list at the chosen page, ordered by YX_ID instead
    /// of by date.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {
        string sql = "select * from YX_OrderForm where YX_Ok=1 and YX_OrderStart=1 order by YX_ID desc";//构造查询语句
        ChangeHope.ChangHope_DB Operate_db = new ChangeHope.ChangHope_DB();
        DataSet Show_ds = Operate_db.Db_ds(sql, "loginfo");//得到数据集
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = Show_ds.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        //绑定数据集
        int CurPage;
        if (iPage.SelectedValue != null)
            CurPage = Convert.ToInt32(iPage.SelectedValue);
        else
            CurPage = 1;
        pds.CurrentPageIndex = CurPage - 1;
        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pds.PageCount + "页";
        Label2.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页";
        if (!pds.IsFirstPage)
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (CurPage - 1);
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (!pds.IsLastPage)
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1);
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount;
        if (!IsPostBack)
        {
            for (int i = 1; i < pds.PageCount + 1; i++)
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
        }
        dg1.DataSource = pds;

        dg1.DataBind();//渲染控件



    }
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {

        // ItemIndex is -1 for header, footer and pager rows, so only data rows get the colours and
        // cursor.
        if (e.Item.ItemIndex != -1)
        {
            e.Item.Attributes.Add("bgcolor", "#EFFFDA");
            e.Item.Attributes.Add("style", "cursor:hand");
            e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
            e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
        }
    }

    /// <summary>
    /// YX_CH arrives as the comma-separated values of the checked boxes that share the name YX_CH.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        Exc_sql.Open();
        string YX_CH = Request.Form["YX_CH"];
        if (YX_CH == null)
        {
            ChangeHope_fc.Show_Msg("操作成功！", "YX_OrderForm.aspx");
        }
        else
        {
            // Keeps only entries that parse as integers, so "3, x ,7" becomes "3,7" before it goes
            // into the IN list.
            List<string> ids = new List<string>();
            foreach (string id in YX_CH.Split(','))
            {
                int num;
                if (int.TryParse(id.Trim(), out num)) ids.Add(num.ToString());
            }
            YX_CH = string.Join(",", ids.ToArray());
        }
        string sql = "";
        // 1 marks the orders unprocessed (YX_OrderStart=0), 2 marks them processed, 3 deletes
        // them.
        int opt = Convert.ToInt16(DropDownList1.SelectedValue);
        if (opt == 1)
        {
            sql = "update YX_OrderForm set YX_OrderStart=0 where YX_ID in (" + YX_CH + ")";
        }
        else if (opt == 2)
        {
            sql = "update YX_OrderForm set YX_OrderStart=1 where YX_ID in (" + YX_CH + ")";
        }
        else if (opt == 3)
        {
            sql = "delete from YX_OrderForm where YX_ID in (" + YX_CH + ")";
        }
        Exc_sql.YX_ExecSql(sql);
        ChangeHope_fc.Show_Msg("操作成功！", "YX_OrderForm.aspx");
        Exc_sql.Close();

    }
    /// <summary>
    /// Turns a YX_OrderStart value into coloured text: 1 gives grey 已处理 (processed), anything else
    /// red 未处理 (not processed).
    /// </summary>
    public string setSatet(int stat)
    {
        string strTemp = "";
        if (stat == 1)
        {
            strTemp += "<span style=\"color:#cccccc\">已处理";
        }
        else
        {    strTemp += "<span style=\"color:Red\">未处理";
        }
        strTemp += "</span>";
        return strTemp;
    }
}
