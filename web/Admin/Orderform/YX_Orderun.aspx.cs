/*
 * Shows a 20-row paged grid of orders with YX_Ok=1 and YX_OrderStart=0, reached through iPage
 * query links or the iPage jump list. Page_Load binds only on the first request, and sic rebinds
 * when a page is picked in the jump list. Button2_Click builds one statement from the checked
 * YX_CH ids to change YX_OrderStart or delete the orders, then sends the user to
 * YX_OrderForm.aspx.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls; 
using ChangeHope;
using System.Collections.Generic;

public partial class Admin_Orderform_YX_Orderun : System.Web.UI.Page
{
    ChangeHope.YX_sql Exc_sql = new ChangeHope.YX_sql();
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
            Exc_sql.Open();
            // Lists the newest YX_OrderDate first; sic orders the same set by YX_ID instead, so
            // the two paths may show rows in a different order.
            string strSql = "select * from YX_OrderForm where YX_Ok=1 and YX_OrderStart=0 order by YX_OrderDate desc"; //脚本字符串
            ChangHope_DB db = new ChangHope_DB();
            DataSet dst = db.Db_ds(strSql, "YX_Prodect");
            dg1.DataSource = datalistbind(dst);
            dg1.DataBind();
          
        }
        catch (Exception E)
        {
            Response.Write(E.Message);
        }
        finally
        {

            Exc_sql.Close();
        }

    }

    //绑定数据表
    private PagedDataSource datalistbind(DataSet dst)
    {

        // At 20 rows a page, 41 matching orders give 3 pages, and ?iPage=3 shows only row 41.
        PagedDataSource objPds2 = new PagedDataSource();
        objPds2.DataSource = dst.Tables[0].DefaultView;		//绑定DataTable要用DefaultView属性
        objPds2.AllowPaging = true;
        objPds2.PageSize = 20;								//设置页面数量
        int CurPage;										//当前页数
        if (Request["iPage"] != null)			//通过iPage变量接受当前页数
            CurPage = Convert.ToInt32(Request["iPage"]);//设置当前页数
        else
            CurPage = 1;
        objPds2.CurrentPageIndex = CurPage - 1;

        //为标签赋值
        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + objPds2.PageCount + "页";
        Label2.Text = "共有" + objPds2.DataSourceCount + "条记录　" + objPds2.PageSize + "/页";

        //设置链接
        if (!objPds2.IsFirstPage)
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (CurPage - 1);
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (!objPds2.IsLastPage)
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1);
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + objPds2.PageCount;

        //跳转下拉框
        if (!IsPostBack)
        {
            for (int i = 1; i < objPds2.PageCount + 1; i++)
            {

                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }

        //返回数据源
        return objPds2;
    }




    protected void sic(object sender, EventArgs e)
    {

        string strSql = "select * from YX_OrderForm where YX_Ok=1 and YX_OrderStart=0 order by YX_ID desc"; //脚本字符串
        //创建数据集，执行数据库查询操作
        ChangHope_DB db = new ChangHope_DB();
        DataSet dst = db.Db_ds(strSql, "loginfo");


        //将数据集添加到可分页的数据源
        PagedDataSource objPds2 = new PagedDataSource();
        objPds2.DataSource = dst.Tables[0].DefaultView;		//绑定DataTable要用DefaultView属性
        objPds2.AllowPaging = true;
        objPds2.PageSize = 20;								//设置页面数量
        int CurPage;										//当前页数
        // The page comes from the jump list's selected value, e.g. "2" sets CurrentPageIndex 1.
        if (iPage.SelectedValue != null)			//通过iPage变量接受当前页数
            CurPage = Convert.ToInt32(iPage.SelectedValue);
        else
            CurPage = 1;
        objPds2.CurrentPageIndex = CurPage - 1;

        //为标签赋值
        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + objPds2.PageCount + "页";
        Label2.Text = "共有" + objPds2.DataSourceCount + "条记录　" + objPds2.PageSize + "/页";

        //设置链接
        if (!objPds2.IsFirstPage)
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (CurPage - 1);
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (!objPds2.IsLastPage)
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1);
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + objPds2.PageCount;

        //跳转下拉框
        if (!IsPostBack)
        {
            for (int i = 1; i < objPds2.PageCount + 1; i++)
            {

                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }


        dg1.DataSource = objPds2;							//绑定数据显示在DataGrid中
        dg1.DataBind();
    }

    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Header, footer and pager rows have ItemIndex -1 and keep their own look.
        if (e.Item.ItemIndex == -1) return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");

        //鼠标会改变背景色
        e.Item.Attributes.Add("style", "cursor:hand");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }





    protected void Button2_Click(object sender, EventArgs e)
    {
        Exc_sql.Open();
        // Posted YX_CH values such as "4, 7" become "4,7"; with nothing checked the result is
        // null.
        string _id = safeIdList(Request.Form["YX_CH"]);
       
        //执行修改
        if (_id == null)
        {
            ChangeHope.ChangeHope_fc.Show_Msg("操作成功！", "YX_OrderForm.aspx");
        }

        string str_sql = "";
        int opt = Convert.ToInt16(DropDownList1.SelectedValue);
        // 1 sets YX_OrderStart to 0, 2 sets it to 1, and 3 deletes the orders; here deletion does
        // not touch YX_Shoping rows.
        if (opt == 1)
        {
            str_sql = "update YX_OrderForm set YX_OrderStart=0 where YX_ID in (" + _id + ")"; //脚本字符串
        }
        else if (opt == 2)
        {
            str_sql = "update YX_OrderForm set YX_OrderStart=1 where YX_ID in (" + _id + ")"; //脚本字符串
        }

        else if (opt == 3)
        {
            str_sql = "delete from YX_OrderForm where YX_ID in (" + _id + ")"; //脚本字符串
        }
        // For any other choice str_sql stays empty, and that empty text is still passed to
        // YX_ExecSql.
        Exc_sql.YX_ExecSql(str_sql);
        ChangeHope.ChangeHope_fc.Show_Msg("操作成功！", "YX_OrderForm.aspx");
        Exc_sql.Close();
    }

    /// <summary>
    /// Keeps only the parts that parse as int, e.g. "2,a, 5" becomes "2,5"; null stays null.
    /// </summary>
    private static string safeIdList(string ids)
    {
        if (ids == null)
        {
            return null;
        }
        List<string> list = new List<string>();
        foreach (string part in ids.Split(','))
        {
            int n;
            if (int.TryParse(part.Trim(), out n))
            {
                list.Add(n.ToString());
            }
        }
        return string.Join(",", list.ToArray());
    }

    /// <summary>
    /// Returns an HTML span: 1 gives grey 已处理, and any other value gives red 未处理.
    /// </summary>
    public string setSatet(int stat)
    {
        string strstate = "";
        if (stat == 1)
        {
            strstate += "<span style=\"color:#cccccc\">已处理";
        }
        else
        {
            strstate += "<span style=\"color:Red\">未处理";
        }
        strstate += "</span>";
        return strstate;
    }
}
