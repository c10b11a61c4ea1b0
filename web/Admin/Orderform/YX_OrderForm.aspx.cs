/*
 * Runs an admin order page in two modes, chosen by the YX_FS query value. With YX_FS=Edit it loads
 * one YX_OrderForm row named by YX_MID into Panel2 and fills the delivery and payment drop-downs.
 * It also lists that order's YX_Shoping rows by the order's YX_OrderFormID. Button1_Click then
 * writes the edited fields back and may mail the buyer. Otherwise it shows a paged grid of orders
 * with YX_Ok=1, where Button2_Click changes YX_OrderStart of the checked rows or deletes them
 * together with their shopping rows. Most data methods open and close the shared Exc_sql helper
 * around their own work.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ChangeHope;

public partial class Admin_Orderform_YX_OrderForm : System.Web.UI.Page
{
    /// <summary>
    /// Shared by the data methods below, which call Open before using it and Close when done;
    /// findOrderId's Close is why Button2_Click opens it a second time.
    /// </summary>
    ChangeHope.YX_sql Exc_sql = new ChangeHope.YX_sql();
    /// <summary>
    /// Holds the loaded order's YX_OrderFormID so bind2 can find its YX_Shoping rows; it is set
    /// only during the first Edit load, not on postbacks.
    /// </summary>
    private string orderform = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the exact text "Edit" opens the edit panel; any other value, or none, shows the
        // order list.
        string flag = Request.QueryString["YX_FS"];
        string strSql = "";
        // YX_MID is the YX_ID of the order to edit; Button1_Click reads it again from the query
        // string when saving.
        string YX_CntID = Request.QueryString["YX_MID"];
        // Controls are filled only on the first request, so postbacks keep what the user typed and
        // Button1_Click saves that.
        if (!IsPostBack)
        {
            //修改
            if (flag == "Edit")
            {
                if (YX_CntID != "")
                {
                    ChangeHope.ChangeHope_fc.Check_num(YX_CntID);
                }
                Panel1.Visible = false;
                Panel2.Visible = true;
                Exc_sql.Open();
                // Convert.ToInt32 makes YX_MID a number before it goes into the SQL, so
                // non-numeric text throws a FormatException and a missing value becomes 0.
                strSql = "Select * From YX_OrderForm where YX_ID=" + Convert.ToInt32(YX_CntID);
                SqlDataReader YX_dst = Exc_sql.Re_dr(strSql);
                if (YX_dst.Read())
                {
                    // The order number is kept because bind2 looks up the order's items by it, not
                    // by YX_ID.
                    orderform = YX_dst["YX_OrderFormID"].ToString();
                    Label3.Text = YX_dst["YX_OrderFormID"].ToString();
                    Label6.Text = YX_dst["YX_OrderDate"].ToString();
                    TextBox2.Text = YX_dst["YX_OrderUser"].ToString();
                  
                    TextBox3.Text = YX_dst["YX_RGoodsEmail"].ToString();
                    TextBox4.Text = YX_dst["YX_RGoodsTel"].ToString();
                    TextBox12.Text = YX_dst["YX_RGoodsUser"].ToString();
                    TextBox5.Text = YX_dst["YX_RGoodsAddr"].ToString();
                    TextBox6.Text = YX_dst["YX_RGoodsCode"].ToString();
                    TextBox7.Text = YX_dst["YX_RGoodsFY"].ToString();
                    TextBox8.Text = YX_dst["YX_DGoodsType"].ToString();
                    TextBox10.Text = YX_dst["YX_PaymentType"].ToString();
                    TextBox11.Text = Convert.ToDouble(YX_dst["YX_PaymentPrice"]).ToString("0.00");
                    T9.Text = Convert.ToDouble(YX_dst["YX_DGoodsPrice"]).ToString("0.00");
                    // Label4 and Label5 cannot be edited; Button1_Click writes their text back as
                    // the totals.
                    Label4.Text = Convert.ToDouble(YX_dst["YX_SumPrice"]).ToString("0.00");
                    Label5.Text = Convert.ToDouble(YX_dst["YX_SumWB"]).ToString("0.00");
                    DropDownList4.Text = YX_dst["YX_OrderStart"].ToString();
                    // Default mail subject built from the application-wide "http" value;
                    // Button1_Click sends it as the title.
                    TextBox13.Text = "你在" + Application["http"].ToString() + "的订单";
                    TextBox14.Text = YX_dst["YX_SendContent"].ToString();
                    // YX_SendType 0, 1 and 2 check RadioButton1, 2 and 3; any other value leaves
                    // none checked, which Button1_Click saves back as 0.
                    switch (Convert.ToInt16(YX_dst["YX_SendType"]))
                    {
                        case 0:
                            RadioButton1.Checked = true;
                            break;
                        case 1:
                            RadioButton2.Checked = true;
                            break;
                        case 2:
                            RadioButton3.Checked = true;
                            break;
                    }
                    // The drop-downs and the item grid are filled only when the order row was
                    // found.
                    bindrop2();
                    bindrop3();
                    bind2(orderform);
                    YX_dst.Close();
                    Exc_sql.Close();
                   
                }
            }

            else
            {
                Panel1.Visible = true;
                Panel2.Visible = false;
                bind();
            }
        }
    }

    /// <summary>
    /// Loads every order with YX_Ok=1, newest YX_ID first, and binds the current page to dg1
    /// through datalistbind; any exception is written into the response instead of the grid.
    /// </summary>
    private void bind()
    {
        try
        {
            Exc_sql.Open();
            string strSql = "select * from YX_OrderForm where YX_Ok=1 order by YX_ID desc"; //脚本字符串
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
    private void bind2(string orderform)
    {
        Exc_sql.Open();
        // Single quotes in the order number are doubled so it stays one SQL string literal, e.g.
        // A'1 becomes 'A''1'.
        string strSql = "select * from YX_Shoping where YX_OrderID='" + orderform.Replace("'", "''") + "' order by YX_OrderAddtime desc"; //脚本字符串
        //创建数据集，执行数据库查询操作
        ChangHope_DB db = new ChangHope_DB();
        DataSet dst = db.Db_ds(strSql, "Shoping");
        // The whole result is bound without paging, newest YX_OrderAddtime first.
        dg2.DataSource = dst;							//绑定数据显示在DataGrid中
        dg2.DataBind();
        Exc_sql.Close();
    }

    //绑定数据表
    private PagedDataSource datalistbind(DataSet dst)
    {

        // Splits the order table into 20-row pages; e.g. 45 rows give PageCount 3, and ?iPage=2
        // sets CurrentPageIndex 1, so rows 21 to 40 show.
        PagedDataSource objPds2 = new PagedDataSource();
        objPds2.DataSource = dst.Tables[0].DefaultView;		//绑定DataTable要用DefaultView属性
        objPds2.AllowPaging = true;
        objPds2.PageSize = 20;								//设置页面数量
        int CurPage;										//当前页数
        // The page number comes from the iPage query value that the links below set; a missing
        // value means page 1.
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
        // prev and next get a URL only when such a page exists; otherwise their NavigateUrl is
        // left as it was.
        if (!objPds2.IsLastPage)
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1);
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + objPds2.PageCount;

        //跳转下拉框
        if (!IsPostBack)
        {
            // Adds one jump-list item per page, text "n页" and value n. This runs only on the first
            // request, since on postbacks view state brings the items back and adding them again
            // would duplicate them.
            for (int i = 1; i < objPds2.PageCount + 1; i++)
            {

                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }

        //返回数据源
        return objPds2;
    }




    /// <summary>
    /// Handles a choice in the iPage jump list. It reloads the same YX_Ok=1 orders and repeats
    /// datalistbind's paging, but takes the page from iPage.SelectedValue instead of the query
    /// string and binds dg1 itself.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {

        string strSql = "select * from YX_OrderForm where YX_Ok=1 order by YX_ID desc"; //脚本字符串
        //创建数据集，执行数据库查询操作
        ChangHope_DB db = new ChangHope_DB();
        DataSet dst = db.Db_ds(strSql, "loginfo");


        //将数据集添加到可分页的数据源
        PagedDataSource objPds2 = new PagedDataSource();
        objPds2.DataSource = dst.Tables[0].DefaultView;		//绑定DataTable要用DefaultView属性
        objPds2.AllowPaging = true;
        objPds2.PageSize = 20;								//设置页面数量
        int CurPage;										//当前页数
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
            // sic runs on a postback, so this loop does not add the items again.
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
        // ItemIndex is -1 for header, footer and pager rows, so only data rows get the colours.
        if (e.Item.ItemIndex == -1) return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");

        //鼠标会改变背景色
        e.Item.Attributes.Add("style", "cursor:hand");
        // The key carries the script: the attribute renders as
        // onMouseOver=this.style.backgroundColor="#EDEBEF", so hovering sets that colour and
        // leaving sets #F6F6F6.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }






    /// <summary>
    /// Applies the bulk action in DropDownList1 to orders whose YX_CH check boxes were ticked. 1
    /// sets YX_OrderStart to 0, 2 sets it to 1, and 3 deletes the orders and then their YX_Shoping
    /// rows; other values run no statement.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        Exc_sql.Open();
        // ASP.NET joins several posted YX_CH values with commas, e.g. "5,9"; safeIdList keeps only
        // the integers, and with no box ticked the result is null.
        string _id = safeIdList(Request.Form["YX_CH"]);
        
        if (_id == null)
        {
            ChangeHope.ChangeHope_fc.Show_Msg("操作成功！", "YX_OrderForm.aspx");
        }
      
        string str_sql = "";
        int opt = Convert.ToInt16(DropDownList1.SelectedValue);
        if (opt == 1)
        {
            str_sql = "update YX_OrderForm set YX_OrderStart=0 where YX_ID in (" + _id + ")"; //脚本字符串
            Exc_sql.YX_ExecSql(str_sql);
            ChangeHope.ChangeHope_fc.Show_Msg("操作成功！", "YX_OrderForm.aspx");
        }
        else if (opt == 2)
        {
            str_sql = "update YX_OrderForm set YX_OrderStart=1 where YX_ID in (" + _id + ")"; //脚本字符串
            Exc_sql.YX_ExecSql(str_sql);
            ChangeHope.ChangeHope_fc.Show_Msg("操作成功！", "YX_OrderForm.aspx");
        }

        else if (opt == 3)
        {
            str_sql = "delete from YX_OrderForm where YX_ID in (" + _id + ")"; //脚本字符串
            // The order numbers must be read before the delete runs on the next line, because
            // afterwards the rows that map YX_ID to YX_OrderFormID are gone.
            String s= findOrderId(_id);
            Exc_sql.YX_ExecSql(str_sql);
            // findOrderId ends by closing Exc_sql, so it is opened again before cmd1 runs on
            // Exc_sql.con.
            Exc_sql.Open();
            // Each order number gets its own parameter, e.g. "A1,B2" gives @YX_OrderID0 and
            // @YX_OrderID1; if no order matched, s is empty and Split yields one empty-string
            // parameter.
            string[] orderIds = s.Split(',');
            string[] paramNames = new string[orderIds.Length];
            for (int i = 0; i < orderIds.Length; i++)
            {
                paramNames[i] = "@YX_OrderID" + i;
            }
            string str_sql_2 = "delete from YX_Shoping where YX_OrderID in (" + string.Join(",", paramNames) + ")"; //脚本字符串
            SqlCommand cmd1 = new SqlCommand(str_sql_2, Exc_sql.con);
            for (int i = 0; i < orderIds.Length; i++)
            {
                cmd1.Parameters.AddWithValue(paramNames[i], orderIds[i]);
            }
            cmd1.ExecuteNonQuery();
            ChangeHope.ChangeHope_fc.Show_Msg("操作成功！", "YX_OrderForm.aspx");
        }
        Exc_sql.Close();
    }

    /// <summary>
    /// Rebuilds a comma list from its integer parts only, e.g. " 3, x,12" becomes "3,12" and "007"
    /// becomes "7"; null stays null, and a list with no integers becomes an empty string.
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
    /// Returns the YX_OrderFormID of each order whose YX_ID is in the list, joined in reader order.
    /// Two rows A1 and B2 build "A1,B2,", and the last comma is cut to give "A1,B2"; no rows give
    /// an empty string.
    /// </summary>
    public string findOrderId(string id)
    {
        string orderid = "";
        Exc_sql.Open();
        string strSql_2 = "Select * From YX_OrderForm where YX_ID in (" + safeIdList(id) + ")";
        SqlDataReader YX_dst_4 = Exc_sql.Re_dr(strSql_2);
        while (YX_dst_4.Read())
        {
            orderid += YX_dst_4["YX_OrderFormID"].ToString()+",";
        }
        YX_dst_4.Close();
        YX_dst_4.Dispose();
        Exc_sql.Close();
        if (orderid.Length > 0)
        {
            orderid = orderid.Substring(0, orderid.Length - 1);
        }
        return orderid;
    }
    /// <summary>
    /// Returns an HTML span: 1 gives grey 已处理, and any other number gives red 未处理.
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


    /// <summary>
    /// Same shape as setSatet, with 支持 for 1 and 不支持 for every other value.
    /// </summary>
    public string setSatet2(int stat)
    {
        string strstate = "";
        if (stat == 1)
        {
            strstate += "<span style=\"color:#cccccc\">支持";
        }
        else
        {
            strstate += "<span style=\"color:Red\">不支持";
        }
        strstate += "</span>";
        return strstate;
    }


    /// <summary>
    /// Saves the edit form over the order named by YX_MID. When the second send option is chosen
    /// and both site settings allow mail, it mails TextBox13 and TextBox14 to the address in
    /// TextBox3, then shows the result message.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Maps the three radio buttons back to YX_SendType 0, 1 or 2; with none checked it stays
        // 0.
        int sendtype = 0;
        if (RadioButton1.Checked)
        {
            sendtype = 0;
        }
        else if (RadioButton2.Checked)
        {
            sendtype = 1;
        }
        else if (RadioButton3.Checked)
        {
            sendtype = 2;
        }
        Exc_sql.Open();
        
      
        string strSql = "update YX_OrderForm set YX_OrderUser=@YX_OrderUser,YX_SumPrice=@YX_SumPrice,";
        strSql += "YX_SumWB=@YX_SumWB,YX_OrderStart=@YX_OrderStart,YX_RGoodsUser=@YX_RGoodsUser,YX_RGoodsEmail=@YX_RGoodsEmail,";
        strSql += "YX_RGoodsTel=@YX_RGoodsTel,YX_RGoodsAddr=@YX_RGoodsAddr,YX_RGoodsCode=@YX_RGoodsCode,YX_RGoodsFY=@YX_RGoodsFY,YX_DGoodsType=@YX_DGoodsType";
        // Only the key is concatenated, after Convert.ToInt32; every edited value goes through a
        // typed parameter below.
        strSql += ",YX_DGoodsPrice=@YX_DGoodsPrice,YX_PaymentType=@YX_PaymentType,YX_PaymentPrice=@YX_PaymentPrice,YX_SendType=@YX_SendType,YX_SendTitle=@YX_SendTitle,YX_SendContent=@YX_SendContent where YX_ID=" + Convert.ToInt32(Request.QueryString["YX_MID"])+"";

        SqlCommand myCommand = new SqlCommand(strSql, Exc_sql.con);
        myCommand.Parameters.Add(new SqlParameter("@YX_OrderUser", SqlDbType.VarChar, 50));
        myCommand.Parameters["@YX_OrderUser"].Value = TextBox2.Text;

        
        // The totals are sent as VarChar text taken from the labels filled on load, e.g. "12.50".
        myCommand.Parameters.Add(new SqlParameter("@YX_SumPrice", SqlDbType.VarChar, 50));
        myCommand.Parameters["@YX_SumPrice"].Value = Label4.Text;
      
        myCommand.Parameters.Add(new SqlParameter("@YX_SumWB", SqlDbType.VarChar, 50));
        myCommand.Parameters["@YX_SumWB"].Value = Label5.Text;
        myCommand.Parameters.Add(new SqlParameter("@YX_OrderStart", SqlDbType.SmallInt));
        myCommand.Parameters["@YX_OrderStart"].Value = Convert.ToInt16(DropDownList4.SelectedValue);
        myCommand.Parameters.Add(new SqlParameter("@YX_RGoodsUser", SqlDbType.VarChar, 50));
        myCommand.Parameters["@YX_RGoodsUser"].Value = TextBox12.Text;
        myCommand.Parameters.Add(new SqlParameter("@YX_RGoodsEmail", SqlDbType.VarChar, 50));
        myCommand.Parameters["@YX_RGoodsEmail"].Value = TextBox3.Text;
        myCommand.Parameters.Add(new SqlParameter("@YX_RGoodsTel", SqlDbType.VarChar, 50));
        myCommand.Parameters["@YX_RGoodsTel"].Value = TextBox4.Text;
        myCommand.Parameters.Add(new SqlParameter("@YX_RGoodsAddr", SqlDbType.VarChar, 50));
        myCommand.Parameters["@YX_RGoodsAddr"].Value = TextBox5.Text;
        myCommand.Parameters.Add(new SqlParameter("@YX_RGoodsCode", SqlDbType.VarChar, 6));
        myCommand.Parameters["@YX_RGoodsCode"].Value = TextBox6.Text;
        myCommand.Parameters.Add(new SqlParameter("@YX_RGoodsFY", SqlDbType.VarChar, 200));
        myCommand.Parameters["@YX_RGoodsFY"].Value = TextBox7.Text;
        myCommand.Parameters.Add(new SqlParameter("@YX_DGoodsType", SqlDbType.VarChar));
        myCommand.Parameters["@YX_DGoodsType"].Value = TextBox8.Text;

        myCommand.Parameters.Add(new SqlParameter("@YX_DGoodsPrice", SqlDbType.Float));
        myCommand.Parameters["@YX_DGoodsPrice"].Value = Convert.ToDouble(T9.Text);
        myCommand.Parameters.Add(new SqlParameter("@YX_PaymentType", SqlDbType.VarChar, 50));
        myCommand.Parameters["@YX_PaymentType"].Value = TextBox10.Text;
        myCommand.Parameters.Add(new SqlParameter("@YX_PaymentPrice", SqlDbType.Float));
        myCommand.Parameters["@YX_PaymentPrice"].Value = Convert.ToDouble(TextBox11.Text);
        myCommand.Parameters.Add(new SqlParameter("@YX_SendType", SqlDbType.SmallInt));
        myCommand.Parameters["@YX_SendType"].Value = sendtype;
        myCommand.Parameters.Add(new SqlParameter("@YX_SendTitle", SqlDbType.VarChar, 50));
        myCommand.Parameters["@YX_SendTitle"].Value = TextBox13.Text;
        myCommand.Parameters.Add(new SqlParameter("@YX_SendContent", SqlDbType.VarChar, 300));
        myCommand.Parameters["@YX_SendContent"].Value = TextBox14.Text;
        myCommand.ExecuteNonQuery();
        myCommand.Parameters.Clear();
        myCommand.Dispose();
        // Mail is sent only for send type 1, and only when YX_Send in YX_WebInfo and
        // YX_SenderEmail in YX_UserParameter both come back as the text "1".
        if (sendtype == 1)
        {
            string strSql_1 = "select YX_Send from YX_WebInfo";
            string YX_Send = ChangHope_DB.Retint(strSql_1);
            string strSql_2 = "select YX_SenderEmail from YX_UserParameter";
            string YX_SenderEmail = ChangHope_DB.Retint(strSql_2);
            if (YX_SenderEmail == "1" && YX_Send == "1")
            {
                string sql3 = "Select YX_Email,YX_Email_Server,YX_Email_User,YX_Email_Pwd,YX_Send from YX_WebInfo";
                SqlDataReader dr3 = Exc_sql.Re_dr(sql3);

                if (dr3.Read())
                {
                    // YX_Send is checked again on the row that also holds the SMTP server, user
                    // and password passed to sendmail.
                    if (Convert.ToInt16(dr3["YX_Send"]) == 1)
                    {
                        
                        string f_Email = dr3["YX_Email"].ToString();
                        string weburl = Application["http"].ToString();
                        string to_email = TextBox3.Text;
                        string uemail = TextBox3.Text;
                        string SMTPStr = dr3["YX_Email_Server"].ToString();
                        string SMTPUName = dr3["YX_Email_User"].ToString();
                        string SMTPPwd = dr3["YX_Email_Pwd"].ToString();
                        string  emailtitle = TextBox13.Text;
                        string emailcontent = TextBox14.Text;
                        new CalveLia.DrabeTramail().sendmail(SMTPStr, SMTPUName, SMTPPwd, to_email, emailtitle, emailcontent);
                        dr3.Close();
                    }
                }
            }
        }
        Exc_sql.Close();


        ChangeHope.ChangeHope_fc.Show_Msg("操作成功！，信息已经发送！", "YX_OrderForm.aspx");
    }






    /// <summary>
    /// Fills DropDownList2 from YX_Matches, with YX_DowryType as both text and value; picking an
    /// entry copies it into TextBox8.
    /// </summary>
    public void bindrop2()
    {
        Exc_sql.Open();
        string strSql = "select * from YX_Matches"; //脚本字符串
        //创建数据集，执行数据库查询操作
        ChangHope_DB db = new ChangHope_DB();
        DataSet dst = db.Db_ds(strSql, "tab1");
        DropDownList2.DataSource = dst.Tables[0].DefaultView;
        DropDownList2.DataTextField = "YX_DowryType";
        DropDownList2.DataValueField = "YX_DowryType";
        DropDownList2.DataBind();
        Exc_sql.Close();
    }
    /// <summary>
    /// Fills DropDownList3 with offline methods from YX_Remittance, then a blank entry with an
    /// empty value, then online methods from YX_Onlinepayment.
    /// </summary>
    public void bindrop3()
    {
        Exc_sql.Open();
        //绑定线下
        string strSql = "select * from YX_Remittance"; //脚本字符串
        string strSql_1 = "";
        //创建数据集，执行数据库查询操作
        ChangHope_DB db = new ChangHope_DB();
        DataSet dst = db.Db_ds(strSql, "tab1");
        DropDownList3.DataSource = dst.Tables[0].DefaultView;
        DropDownList3.DataTextField = "YX_HKFution";
        DropDownList3.DataValueField = "YX_HKFution";
        DropDownList3.DataBind();
        //绑定在线
        strSql_1 = "select * from [YX_Onlinepayment]";
       
        SqlDataReader h_dr = Exc_sql.Re_dr(strSql_1);
        // These items are added after DataBind because DataBind clears items added before it; the
        // blank entry separates the two groups.
        DropDownList3.Items.Add(new ListItem("  ", ""));
        while (h_dr.Read())
        {
            DropDownList3.Items.Add(new ListItem(h_dr["YX_HankName"].ToString(), h_dr["YX_HankName"].ToString()));
        }
        h_dr.Close();
        Exc_sql.Close();

    }
    protected void DropDownList3_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Copies the chosen payment name into TextBox10, which Button1_Click saves; the blank
        // entry clears it.
        TextBox10.Text = DropDownList3.SelectedValue;
    }
    protected void DropDownList2_SelectedIndexChanged(object sender, EventArgs e)
    {
        TextBox8.Text = DropDownList2.SelectedValue;
    }
}
