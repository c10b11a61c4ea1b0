/*
 * Manages manufacturer records in YX_Factory, with the mode chosen by the YX_SF and Stat query
 * values. "Admin" shows the paged list in Panel2, "Add" shows the entry form in Panel1, and
 * Stat=Ok deletes the record named by YX_MID and then redirects to the list. Button1_Click inserts
 * a record from the form fields, and Button2_Click deletes the rows whose checkboxes were posted
 * as YX_CH. bind and datalistbind page the list on the first load and sic pages it on postback.
 * Both put temurl into the links so that following a link keeps the page in Admin mode.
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
using System.Collections.Generic;
using System.Globalization;

public partial class Admin_YX_Product_YX_Facturer : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string YX_SF = Request.QueryString["YX_SF"];
            // A missing YX_MID converts to 0, but a non-numeric one throws. This happens before
            // the mode is checked, so it affects every mode.
            int YX_id = Convert.ToInt16(Request.QueryString["YX_MID"]);//接受用户编号
            string Stat = Request.QueryString["Stat"];
            this.Page.Title = Application["http"].ToString();
            // The first two branches exclude Stat=Ok, so a delete wins whatever YX_SF is. For
            // example, ?YX_SF=Admin&Stat=Ok&YX_MID=7 deletes record 7. Any other combination
            // leaves both panels as the markup sets them.
            if (YX_SF == "Admin" && Stat != "Ok")
            {
               Panel1.Visible = false;
               Panel2.Visible = true;
               bind();
            }
            else if (YX_SF=="Add"&&Stat!="Ok")
            {
               Panel2.Visible = false;
               Panel1.Visible = true;
            }
            else if (Stat == "Ok")

            {
                Panel1.Visible = false;
                Panel2.Visible = false;
                ChangHope_DB db = new ChangHope_DB();
                // Deletes by a single int ID; Button2_Click uses the YX_Del call that takes a
                // string list of IDs.
                db.YX_Del("YX_Factory", YX_id);
                Response.Write("<script>alert('操作成功！');location.href='YX_Facturer.aspx?YX_SF=Admin';</script>");
               
                
            }


        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {

        YX_sql Sql = new YX_sql();
        Sql.Open();
        try
        {
            /*
               YX_Fac_ID(不需要)  自动分配编号
               YX_Fac_Name   厂商企业名称
               YX_Fac_Addr   厂商地址
               YX_fac_Url    网址
               YX_Fac_Parson  联系人
               YX_Fac_Tel     联系电话
               YX_Fac_Email   邮件
               YX_Txt         备注
             */

            string YX_Fac_Name = "";
            string YX_Fac_Addr = "";
            string YX_fac_Url = "";
            string YX_Fac_Parson = "";
            string YX_Fac_Tel = "";
            string YX_Fac_Email = "";
            string YX_Txt = "";
            int YX_Tj = 0;

            YX_Fac_Name = YX_fcname.Text;
            YX_Fac_Addr = YX_fcaddr.Text;
            YX_fac_Url = YX_fcurl.Text;
            YX_Fac_Parson = YX_fclxs.Text;
            YX_Fac_Tel = YX_fctel.Text;
            YX_Fac_Email = YX_fcemail.Text;
            YX_Txt = YX_fctxt.Value;
            // The checkbox is stored as 1 when ticked and 0 otherwise; check_login turns these
            // values back into √ and ×.
            if (tj.Checked) { YX_Tj = 1; }
            else { YX_Tj = 0; }

            StringBuilder temsb = new StringBuilder();
            temsb.Append("insert into YX_Factory (YX_Fac_Name,YX_Fac_Addr,YX_Fac_Url,YX_Fac_Parson,YX_Fac_Tel,YX_Fac_Email,YX_Tj,YX_Txt) values ");
            temsb.Append("(@YX_Fac_Name,@YX_Fac_Addr,@YX_Fac_Url,@YX_Fac_Parson,@YX_Fac_Tel,@YX_Fac_Email,@YX_Tj,@YX_Txt)");

            string sqladd = temsb.ToString();
            SqlCommand YXcomm = new SqlCommand(sqladd, Sql.con);

            // Every field is sent as a parameter. The text fields are varchar(50), except the
            // remark, which is varchar(500).
            YXcomm.Parameters.Add(new SqlParameter("@YX_Fac_Name", SqlDbType.VarChar, 50));
            YXcomm.Parameters["@YX_Fac_Name"].Value = YX_Fac_Name;
            YXcomm.Parameters.Add(new SqlParameter("@YX_Fac_Addr", SqlDbType.VarChar, 50));
            YXcomm.Parameters["@YX_Fac_Addr"].Value = YX_Fac_Addr;
            YXcomm.Parameters.Add(new SqlParameter("@YX_Fac_Url", SqlDbType.VarChar, 50));
            YXcomm.Parameters["@YX_Fac_Url"].Value = YX_fac_Url;
            YXcomm.Parameters.Add(new SqlParameter("@YX_Fac_Parson", SqlDbType.VarChar, 50));
            YXcomm.Parameters["@YX_Fac_Parson"].Value = YX_Fac_Parson;
            YXcomm.Parameters.Add(new SqlParameter("@YX_Fac_Tel", SqlDbType.VarChar, 50));
            YXcomm.Parameters["@YX_Fac_Tel"].Value = YX_Fac_Tel;
            YXcomm.Parameters.Add(new SqlParameter("@YX_Fac_Email", SqlDbType.VarChar, 50));
            YXcomm.Parameters["@YX_Fac_Email"].Value = YX_Fac_Email;
            YXcomm.Parameters.Add(new SqlParameter("@YX_Tj", SqlDbType.SmallInt));
            YXcomm.Parameters["@YX_Tj"].Value = YX_Tj;
            YXcomm.Parameters.Add(new SqlParameter("@YX_Txt", SqlDbType.VarChar, 500));
            YXcomm.Parameters["@YX_Txt"].Value = YX_Txt;

            //执行操作
            YXcomm.ExecuteNonQuery();

            //返回到添加页面
            Response.Write("<script>alert('操作成功！,返回后请继续操作');location.href='YX_Facturer.aspx?YX_SF=Add';</script>");
        }
        catch (Exception er)
        {
            // A failed insert only writes the error message; the finally block still closes the
            // connection.
            Response.Write(er.Message);
        }
        finally
        {
            //关闭数据库文件
            Sql.Close();

        }

    }

    /// <summary>
    /// Runs only on the first Admin load. The rows come from ChangHope_DB, and exs is opened and
    /// closed around that call.
    /// </summary>
    private void bind()
    {
        YX_sql exs = new YX_sql();
        exs.Open();
        try
        {
            string strsql = "select * from YX_Factory order by YX_ID desc";
            ChangHope_DB db = new ChangHope_DB();
            DataSet dst = db.Db_ds(strsql, "YX_info");
            dg1.DataSource = datalistbind(dst);

            dg1.DataBind();

        }
        catch (Exception e)
        {
            Response.Write(e.Message);
        }
        finally
        {
            exs.Close();
        }

    }
    #region  分页方法
    private PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dst.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int CurPage;
        // For example, 45 rows give 3 pages; ?YX_SF=Admin&iPage=3 sets CurrentPageIndex 2 and
        // shows the last 5 rows. A non-numeric value makes the conversion throw, and bind's catch
        // writes the message.
        if (Request["iPage"] != null)
            CurPage = Convert.ToInt32(Request["iPage"]);
        else
            CurPage = 1;

        pds.CurrentPageIndex = CurPage - 1;


        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pds.PageCount + "页";
        Label2.Text = "共有" + pds.DataSourceCount.ToString() + "条记录　" + pds.PageSize + "/页";

        if (!pds.IsFirstPage)
        {
            // With temurl the link becomes the page path followed by ?YX_SF=Admin&iPage=N. Without
            // YX_SF=Admin, Page_Load would not show the list.
            prev.NavigateUrl = Request.CurrentExecutionFilePath + temurl + "iPage=" + (CurPage - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + temurl + "iPage=1";
        if (!pds.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + temurl + "ipage=" + (CurPage + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + temurl + "iPage=" + pds.PageCount;


        //逐页跳转
        if (!IsPostBack)
        {
            // One drop-down entry per page, with text such as "2页" and value "2"; sic reads the
            // value.
            for (int i = 1; i < pds.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        return pds;

    }
    /// <summary>
    /// Handles a page picked from iPage. It repeats the query and paging of bind and datalistbind,
    /// but reads the page from the selected value and binds dg1 directly.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {
        YX_sql exs = new YX_sql();
        exs.Open();

        string strsql = "select * from YX_Factory order by YX_ID desc";
        ChangHope_DB db = new ChangHope_DB();
        DataSet dst = db.Db_ds(strsql, "YX_Factory");

        PagedDataSource pds = new PagedDataSource();
        // The table is looked up by the name that was passed to Db_ds.
        pds.DataSource = dst.Tables["YX_Factory"].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int CurPage;
        if (iPage.SelectedValue != null)
            CurPage = Convert.ToInt32(iPage.SelectedValue);
        else
            CurPage = 1;

        pds.CurrentPageIndex = CurPage - 1;


        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pds.PageCount + "页";
        Label2.Text = "共有" + pds.DataSourceCount.ToString() + "条记录　" + pds.PageSize + "/页";

        if (!pds.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + temurl + "iPage=" + (CurPage - 1).ToString();
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + temurl + "iPage=1";
        if (!pds.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + temurl + "ipage=" + (CurPage + 1).ToString();
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + temurl + "iPage=" + pds.PageCount;


        //逐页跳转
        if (!IsPostBack)
        {
            for (int i = 1; i < pds.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        dg1.DataSource = pds;
        dg1.DataBind();
        exs.Close();
    }
    #endregion
    /// <summary>
    /// This is put between the page path and the page number in every paging link, which is why it
    /// ends with "&amp;".
    /// </summary>
    private string temurl = "?YX_SF=Admin&";
    //删除厂商信息
    protected void Button2_Click(object sender, EventArgs e)
    {
        // Checkboxes that share a name arrive in Request.Form as one comma-joined value. IdList
        // reduces it to plain integers, and an empty result skips the delete.
        string YX_ID = IdList(Request.Form["YX_CH"]);
        ChangHope_DB db = new ChangHope_DB();
        if (YX_ID.Length > 0)
        {
            db.YX_Del("YX_Factory", YX_ID);
        }
        // The success alert and redirect happen even when no box was ticked.
        Response.Write("<script>alert('操作成功！');location.href='YX_Facturer.aspx?YX_SF=Admin';</script>");
    }
    /// <summary>
    /// Splits the value on commas, trims each piece, keeps only the pieces that parse as Int32, and
    /// joins them again with invariant formatting. For example, " 3, x,12,," gives "3,12", and null
    /// gives "".
    /// </summary>
    private static string IdList(string ids)
    {
        List<string> list = new List<string>();
        if (ids != null)
        {
            foreach (string part in ids.Split(','))
            {
                int n;
                // NumberStyles.Integer allows surrounding whitespace and a leading sign, so "-4"
                // is kept, while "1.5" and values beyond the Int32 range are dropped.
                if (int.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                {
                    list.Add(n.ToString(CultureInfo.InvariantCulture));
                }
            }
        }
        return string.Join(",", list);
    }
    /// <summary>
    /// Returns "√" for 1 and "×" for any other value, matching how Button1_Click stores the tj
    /// checkbox.
    /// </summary>
    public string check_login(int i)
    {
        if (i == 1)
        {
            return "√";
        }
        else
        {
            return "×";
        }
    }
    
}
