/*
 * Runs a product admin page in one of two modes, chosen by the YX_FS query value. "Admin" shows
 * Panel2: a 20-row paged grid of products, filtered by listing state (YX_fla), category and brand,
 * plus bulk actions. Any other value shows Panel1, an add-product form whose ten custom field
 * names come from a YX_Product_ziduan row chosen by TypeId. Page_Load rebuilds one discount
 * textbox per YX_UserRank row on every request, and Button1_Click reads those boxes back by ID to
 * build the product's comma-separated price list. The shared Exc_sql helper is opened and closed
 * around each use, and markup helpers (Bindzd, ss, ss1, ss2, Ret_name, Ret_PinPai, Ret_stat)
 * return HTML or text for the page.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;
using ChangeHope;
public partial class Admin_YX_Product_AddProduct : System.Web.UI.Page
{
    /// <summary>
    /// Shared by most methods of this page; each one calls Open itself and Close when done rather
    /// than keeping one connection open for the whole request.
    /// </summary>
    private YX_sql Exc_sql = new YX_sql();
    /// <summary>
    /// Read once when the page object is built for the request; stays null when YX_fla is absent
    /// and is turned into fla by Page_Load and sic.
    /// </summary>
    private string YX_flag = HttpContext.Current.Request.QueryString["YX_fla"];
    public int num;
    /// <summary>
    /// Filter state for the grid; classid and PinPai keep the int default 0 when their query values
    /// are missing, which bind treats as "no filter".
    /// </summary>
    private int classid;
    private int TypeId;
    private int PinPai;
    private int fla;
    /// <summary>
    /// Rank textboxes are built first on every request, then the page splits into the admin list or
    /// the add form, with form defaults set only on the first load.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Exc_sql.Open();

        // TypeId picks the YX_Product_ziduan row whose zd1..zd10 columns become the field names;
        // Bindzd's links supply it, and it defaults to 1.
        if (Request["TypeId"] == null)
        {
            TypeId = 1;
        }
        else
        {
            TypeId = Convert.ToInt32(Request["TypeId"]);
        }

        // Recreated on every request, postbacks included, because Button1_Click can only find
        // these dynamic textboxes by ID if they exist again when the click is handled.
        SqlDataReader dr = Exc_sql.Re_dr("select * from YX_UserRank order by YX_ID Asc");
        int i = 1;

        while (dr.Read())
        {
            TextBox CH_X = new TextBox();
            Label lab_1 = new Label();
            Label lab_2 = new Label();
            Label br = new Label();
            br.Text = "<br>";
            lab_1.Text = dr["YX_Rankname"].ToString() + "：";
            lab_2.Text = " ";
            // The ID pattern "CH_X" + rank id (for example "CH_X3" for rank 3) must match the
            // lookup in Button1_Click.
            CH_X.ID = "CH_X" + dr["YX_ID"].ToString();
            CH_X.Width = 50;
            CH_X.Text = dr["YX_Zk"].ToString();
            lab_1.ID = "lab" + dr["YX_ID"].ToString();
            // i starts at 1, so the first five ranks share one line; from the sixth rank on, a
            // "<br>" label goes before each rank, putting it on its own line.
            if (i > 5)
            {
                Panel3.Controls.Add(br);
            }
            Panel3.Controls.Add(lab_1);
            Panel3.Controls.Add(CH_X);
            Panel3.Controls.Add(lab_2);

            i++;
        }

        dr.Close();
        dr.Dispose();
        Exc_sql.Close();

        // YX_FS=Admin selects the list mode; the paging links and Button2_Click's redirect carry
        // this value so the page stays in that mode.
        if (Request.QueryString["YX_FS"] == "Admin")
        {
            Panel1.Visible = false;
            Panel2.Visible = true;

            // Values 1 and 2 filter on YX_Veri in bind; any other number leaves bind's query
            // empty.
            if (YX_flag == null) //判断有没有，没有则给其默认值
            {
                fla = 0;
            }
            else
            {
                fla = Convert.ToInt16(YX_flag);
            }

            // An empty classroot and a missing one both end as 0, meaning every category.
            if (HttpContext.Current.Request.QueryString["classroot"] != null) //判断类别是否有传值
            {
                if (HttpContext.Current.Request.QueryString["classroot"] != "") //有
                {
                    classid = Convert.ToInt32(HttpContext.Current.Request.QueryString["classroot"]); //转型
                }
                else  //没有
                {
                    classid = 0;  //商品数字分为0
                }
            }

            if (HttpContext.Current.Request.QueryString["pinpai"] != null) //判断品牌
            {
                if (HttpContext.Current.Request.QueryString["pinpai"] != "") //不为空的话
                {
                    PinPai = Convert.ToInt32(HttpContext.Current.Request.QueryString["pinpai"]);
                }
                else    //品牌默认为0
                {
                    PinPai = 0;
                }
            }
            // Runs on postbacks too, so the grid is rebound before any button or jump handler
            // runs.
            bind(fla, classid, PinPai);   //参数有3个，是否，数字，和品牌
        }
        else
        {
            // Defaults are set only on the first load so they don't overwrite what the user posted
            // back.
            if (!IsPostBack)
            {
                JF.Text = "0";
                bindzdname(TypeId);
                CH9.Text = "元";
            }
            Panel2.Visible = false;
            Panel1.Visible = true;
        }
    }

    #region 绑定字段

    /// <summary>
    /// Returns a one-row HTML table with a link per field set, newest id first; each link reloads
    /// the page with ?TypeId=&lt;id&gt;, which Page_Load passes to bindzdname.
    /// </summary>
    public string Bindzd()
    {
        YX_sql YSS = new YX_sql();

        SqlDataReader DrPro_ziduan = YSS.Re_dr("select * from YX_Product_ziduan order by YX_ID desc");
        StringBuilder BPsl = new StringBuilder(); ;
        string BindStr = "<table><tr>";
        while (DrPro_ziduan.Read())
        {
            BPsl.Append("<td> <a href=?TypeId=" + DrPro_ziduan["YX_ID"].ToString() + ">" + DrPro_ziduan["zdname"].ToString() + "</a></td>");
        }
        DrPro_ziduan.Close();
        YSS.Close();
        BindStr += BPsl.ToString();
        BindStr += "</tr></table>";
        return BindStr;
    }

    /// <summary>
    /// Copies columns zd1..zd10 of the chosen field set into textboxes zdname1..zdname10. A missing
    /// row leaves the boxes as they were, and any exception is swallowed so the form still renders.
    /// </summary>
    private void bindzdname(int id)
    {
        string sql;

        sql = "select * from YX_Product_ziduan where YX_ID=" + id;
        SqlDataReader dr = Exc_sql.Re_dr(sql);

        try
        {
            if (dr.Read())
            {
                string zdstr = "";
                // Pairs control and column by the same number, e.g. i=3 fills zdname3 from column
                // zd3.
                for (int i = 1; i <= 10; i++)
                {
                    zdstr = "zdname" + i.ToString();
                    TextBox CHzdname = (TextBox)Panel1.FindControl(zdstr);
                    CHzdname.Text = dr["zd" + i].ToString();
                }
            }
        }
        catch
        {

        }
        finally
        {
            // The reader is closed in finally so it is released even when a lookup fails.
            dr.Close();
        }
    }
    #endregion

    #region 添加操作
    /// <summary>
    /// Validates the chosen category, gathers the rank discounts and form fields into a
    /// ChangHope_Product, inserts it, then reports success.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Comes from the raw classroot select that ss or ss1 renders; the "请选择分类" placeholder
        // posts 0, and a missing field also converts to 0.
        int classroot = Convert.ToInt16(Request.Form["classroot"]);
       
        if (classroot == 0)
        {
            Response.Write("<script>alert('请重新选择分类！');history.back()</script>");
            // Response.End stops the request here, so nothing below runs after the alert script is
            // written.
            Response.End();
        }
      
        // Check_Class returns true only for a category with no children, so products can only be
        // added to leaf categories.
        if (Check_Class(classroot))
        {
            Exc_sql.Open();

            // Reads the ranks in the same ascending order as Page_Load, so the price list lines up
            // with rank order; e.g. boxes "9", "8.5", "8" give "9,8.5,8,".
            SqlDataReader dr = Exc_sql.Re_dr("select * from YX_UserRank order by YX_ID Asc");
            string YX_ProDZ = "";
            while (dr.Read())
            {
                string s1 = "CH_X" + dr["YX_ID"].ToString();
                TextBox CH = (TextBox)Form.FindControl(s1);

                // When RteNum rejects a box, the connection is closed before Show_Msg reports the
                // message.
                if (ChangeHope_fc.RteNum(CH.Text) == false)
                {
                    Exc_sql.Close();
                    ChangeHope_fc.Show_Msg("不是数字，返回请认真填写");
                }
                YX_ProDZ = YX_ProDZ + CH.Text + ",";
            }

            dr.Close();

            ChangHope_Product PSS = new ChangHope_Product();

            PSS.Open();

            PSS.YXProductName = CH2.Text;  //商品名
            // Category is read again from the posted select rather than reusing the classroot
            // local above.
            PSS.YXClass = Convert.ToInt16(Request.Form["classroot"]);  //分类
            PSS.YBMa = CH1.Text;    //
            PSS.YXKeysWords = CH3.Text;  //搜索关键字
            if (CH16.Checked == true)
            {
                PSS.YXTPrice = 1;  //特价
            }
            else
            {
                PSS.YXTPrice = 0;
            }
            if (CH15.Checked == true)
            {
                PSS.YXTj = 1;   //推荐商品
            }
            else
            {
                PSS.YXTj = 0;
            }
            if (CH14.Checked == true)
            {
                PSS.YXSm = 1;   //代销商品
            }
            else
            {
                PSS.YXSm = 0;
            }

            if (CH17.Checked == true)
            {
                PSS.YXDisplay = 1;
            }
            else
            {
                PSS.YXDisplay = 0;
            }


            // Image paths come from plain form fields named imgUrl and imgUrl2, not from server
            // controls.
            PSS.YXSpic = Request.Form["imgUrl"];   //小图
            PSS.YXBpic = Request.Form["imgUrl2"];  //大图
            PSS.YXProCon = CH6.Text;   //商品简介
            // Convert.ToInt16 throws on empty or non-numeric text and accepts only -32768..32767;
            // nothing here catches that, so the insert is not reached.
            PSS.YXProWeight = Convert.ToInt16(CH8.Text);  //商品重量
            PSS.YXProDw = CH9.Text;   //商品单位
            // If neither radio button is checked, YXYnDs is not assigned here.
            if (Tr.Checked == true)
            {
                PSS.YXYnDs = 1;  //允许代收
            }
            else if (Fr.Checked == true)
            {
                PSS.YXYnDs = 0;
            }
            // The names are usually the ones bindzdname preloaded from the field set; the values
            // pair with them by number.
            PSS.zdname1 = zdname1.Text;
            PSS.zdname2 = zdname2.Text;
            PSS.zdname3 = zdname3.Text;
            PSS.zdname4 = zdname4.Text;
            PSS.zdname5 = zdname5.Text;
            PSS.zdname6 = zdname6.Text;
            PSS.zdname7 = zdname7.Text;
            PSS.zdname8 = zdname8.Text;
            PSS.zdname9 = zdname9.Text;
            PSS.zdname10 = zdname10.Text;

            PSS.zdvalue1 = zdvalue1.Text;
            PSS.zdvalue2 = zdvalue2.Text;
            PSS.zdvalue3 = zdvalue3.Text;
            PSS.zdvalue4 = zdvalue4.Text;
            PSS.zdvalue5 = zdvalue5.Text;
            PSS.zdvalue6 = zdvalue6.Text;
            PSS.zdvalue7 = zdvalue7.Text;
            PSS.zdvalue8 = zdvalue8.Text;
            PSS.zdvalue9 = zdvalue9.Text;
            PSS.zdvalue10 = zdvalue10.Text;

            // Like the weight, these conversions throw on empty or non-numeric input before
            // Add_Praduct runs.
            PSS.YXYnNum = Convert.ToInt16(CH10.Text);   //预计货补充时间
            PSS.YXStarNum = Convert.ToInt16(Request.Form["CH11"]); //推荐级别
            PSS.YXKcNum = Convert.ToInt32(CH12.Text); //库存数目
            PSS.YXProPrice = Convert.ToDouble(CH13.Text);  //市场价
            // Drops the trailing comma left by the rank loop.
            PSS.YXProDZ = cutstr(YX_ProDZ);   //商品价格   
            PSS.YXJF = Convert.ToInt16(JF.Text);//商品送积分
            // The brand select posts a brand YX_ID, or "0" for the "无品牌" item that binPinPai adds.
            PSS.YXPinPai = Request["DropDownList2"];  //所属品牌
            // The listing state comes from RetSH's site-wide YX_WebInfo setting; bind filters on
            // this column (0 or 1).
            PSS.YXVeri = RetSH();
            PSS.Add_Praduct();

            PSS.Close();

            ChangeHope_fc.Show_Msg("添加商品成功！", "AddProduct.aspx");
        }
        else  //最高类别
        {
            Response.Write("<script>alert('不能在该根分类，它不是最底层的分类！请重新选择！');history.back()</script>");
            Response.End();
        }
    }

    /// <summary>
    /// Removes the last character, e.g. "9,8.5," becomes "9,8.5". It needs at least one character,
    /// because an empty string gives a length of -1 and Substring throws.
    /// </summary>
    public string cutstr(string str)
    {

        int strlen = str.Length;
        int lastindex = strlen - 1;
        string strresult = "";
        strresult = str.Substring(0, lastindex);
        return strresult;

    }

    #endregion


    #region 判断是否为底层类别
    /// <summary>
    /// Loads the category row and returns true when its YX_Child count is 0, false otherwise. An id
    /// with no row makes Rows[0] throw.
    /// </summary>
    private bool Check_Class(int YX_ID)  //判断id是不是根
    {
        string sql = "select * from YX_ProductClass where YX_ID=" + YX_ID + "";

        ChangHope_DB C1 = new ChangHope_DB();

        DataSet ds = C1.Db_ds(sql, "isdel");

        int number = Convert.ToInt16(ds.Tables["isdel"].Rows[0]["YX_Child"]);

        if (number != 0)   //如果子分类不为0，则为最高类别
        {
            return false;
        }
        else   //如果子分类为0，则不是最高类别
        {
            return true;
        }
    }
    #endregion

    #region 绑定DataGrid数据
    /// <summary>
    /// Builds a product query from listing state, category and brand, then binds one page of it to
    /// dg1. Any error is written into the response and the connection is still closed.
    /// </summary>
    private void bind(int flag, int id, int PinPai)
    {
        try
        {
            string sql = "";
            Exc_sql.Open();

            switch (flag)
            {
                case 0:
                    // "where 1=1" lets every later filter start with " and". For example, flag 2,
                    // category 5 and brand 3 give "...where YX_Veri=1  and YX_Class in (...)  and
                    // YX_PinPai=3".
                    sql = "select * from YX_Product where 1=1 ";  //
                    break;
                case 1:
                    sql = "select * from YX_Product where YX_Veri=0 ";  //下架的
                    break;
                case 2:
                    sql = "select * from YX_Product where YX_Veri=1 ";  //上架的
                    break;
            }


            if (id != 0)    //如果类别不为0的话
            {
                // The IN list is whatever ChangHope_DB.YX_ParentPath returns for this category in
                // YX_ProductClass.
                sql = sql + " and YX_Class in (" + ChangHope_DB.YX_ParentPath(id, "YX_ProductClass") + ") ";
            }

            if (PinPai != 0)
            {
                // The brand number is read again from the query string here rather than taken from
                // the PinPai parameter.
                sql = sql + " and YX_PinPai=" + Convert.ToInt32(Request.QueryString["pinpai"]);
            }

            ChangHope_DB C1 = new ChangHope_DB();

            DataSet ds = C1.Db_ds(sql, "YX_Prodect");

            dg1.DataSource = datalistbind(ds.Tables["YX_Prodect"]);
            dg1.DataBind();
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

    #endregion

    #region 页数

    /// <summary>
    /// Wraps the table in a 20-row pager and sets the page from iPage, fills the status labels and
    /// navigation links, and fills the jump list on the first load.
    /// </summary>
    private PagedDataSource datalistbind(DataTable dt)  //datatable是由datagrid传过来的数据
    {
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dt.DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int iPageCurrent;//保存当前页码
        if (Request["iPage"] != null)//如果有新的页码传值
        {
            // Request[] checks the query string, then the form. For example, 45 rows give
            // PageCount 3, and iPage=2 sets CurrentPageIndex 1, showing rows 21–40.
            iPageCurrent = Convert.ToInt32(Request["iPage"]);//保存新值
        }
        else
        {
            iPageCurrent = 1;
        }
        pds.CurrentPageIndex = iPageCurrent - 1;//改变当前页

        Label1.Text = "当前页：第" + iPageCurrent.ToString() + "/" + pds.PageCount + "页";  //绑定文本上的数据
        Label2.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页";

        // Each link rebuilds the query string with YX_FS, classroot, YX_fla and pinpai so the next
        // request reapplies the same filters. prev gets no URL on the first page and next none on
        // the last.
        if (!pds.IsFirstPage)   //如果不是第一页
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (iPageCurrent - 1) + "&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"];

        }

        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"];

        if (!pds.IsLastPage)   //如果不是最后一页
        {
            // The key here is "ipage" in lower case, which still works because ASP.NET query
            // string lookups ignore case.
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (iPageCurrent + 1) + "&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"];
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount + "&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"];

        // Filled only on the first load; on postback the items come back from view state, so they
        // aren't added twice.
        if (!IsPostBack)
        {
            for (int i = 1; i < pds.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        return pds;   //返回数据集
    }
    #endregion

    #region 快速跳转
    /// <summary>
    /// 快速跳转
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void sic(object sender, EventArgs e)
    {
        string sql = "";
        if (YX_flag == null) //判断有没有，没有则给其默认值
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
                sql = "select * from YX_Product where 1=1 ";
                break;
            case 1:
                sql = "select * from YX_Product where YX_Veri=0 ";
                break;
            case 2:
                sql = "select * from YX_Product where YX_Veri=1 ";
                break;

        }

        int id = 0;

        // Request[] falls back to posted form fields, so on a postback the classroot select from
        // ss1 can supply the category when the query string has none.
        if (HttpContext.Current.Request["classroot"] != null) //判断类别是否有传值
        {
            if (HttpContext.Current.Request["classroot"] != "") //有
            {
                id = Convert.ToInt32(HttpContext.Current.Request["classroot"]); //转型
            }
            else  //没有
            {
                id = 0;  //商品数字分为0
            }
        }
        else
        {
            id = 0;  //商品数字分为0
        }


        if (HttpContext.Current.Request["pinpai"] != null) //判断品牌
        {
            if (HttpContext.Current.Request["pinpai"] != "") //不为空的话
            {
                PinPai = Convert.ToInt32(HttpContext.Current.Request["pinpai"]);
            }
            else    //品牌默认为0
            {
                PinPai = 0;
            }
        }
        else
        {
            PinPai = 0;
        }

        if (id != 0)    //如果类别不为0的话
        {
            sql = sql + " and YX_Class in (" + ChangHope_DB.YX_ParentPath(id, "YX_ProductClass") + ") ";
        }

        if (PinPai != 0)
        {
            // The brand in the query uses the query string only, even when PinPai was set from a
            // posted field.
            sql = sql + " and YX_PinPai=" + Convert.ToInt32(Request.QueryString["pinpai"]);
        }


        ChangHope_DB C1 = new ChangHope_DB();

        DataSet dt = C1.Db_ds(sql, "tab2");

        PagedDataSource pds = new PagedDataSource();

        pds.DataSource = dt.Tables["tab2"].DefaultView;

        pds.AllowPaging = true;

        pds.PageSize = 20;

        int iPageCurrent;//保存当前页码

        // The list values are page numbers starting at 1, so the selected value minus 1 is the
        // zero-based page index.
        if (iPage.SelectedValue != null)//如果有新的页码传值
        {
            iPageCurrent = Convert.ToInt32(iPage.SelectedValue);//保存新值
        }
        else
        {
            iPageCurrent = 1;
        }

        pds.CurrentPageIndex = iPageCurrent - 1;//改变当前页

        Label1.Text = "当前页：第" + iPageCurrent.ToString() + "/" + pds.PageCount + "页";  //绑定文本上的数据
        Label2.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页";

        if (!pds.IsFirstPage)   //如果不是第一页
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (iPageCurrent - 1) + "&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"];

        }

        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"];


        if (!pds.IsLastPage)   //如果不是最后一页
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (iPageCurrent + 1) + "&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"];
        }

        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount + "&YX_FS=" + Request.QueryString["YX_FS"] + "&classroot=" + Request.QueryString["classroot"] + "&YX_fla=" + fla + "&pinpai=" + Request.QueryString["pinpai"];


        // On a postback, which is when this handler runs, the list is left as view state restored
        // it.
        if (!IsPostBack)
        {
            for (int i = 1; i < pds.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }

        dg1.DataSource = pds;  //绑定数据
        dg1.DataBind();
    }
    #endregion

    #region 常用函数
    /// <summary>
    /// Looks up a category name through Re_dr's id-and-table overload. It returns "" when no row
    /// matches; on an error it also writes the error message into the response.
    /// </summary>
    public string Ret_name(int YX_ID)
    {
        string str = "";

        try
        {
            Exc_sql.Open();

            SqlDataReader DrProClassName = Exc_sql.Re_dr(YX_ID, "YX_ProductClass");

            if (DrProClassName.Read())
            {
                str = DrProClassName["YX_ClassName"].ToString();
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
        return str;
    }

    /// <summary>
    /// Returns the YX_PinPaiName for a brand id, "" when none matches, and writes any error message
    /// into the response.
    /// </summary>
    public string Ret_PinPai(int YX_ID)
    {
        string str = "";

        try
        {
            Exc_sql.Open();

            SqlDataReader DrProClassName = Exc_sql.Re_dr("select * from YX_PinPai where YX_ID=" + YX_ID);

            if (DrProClassName.Read())
            {
                str = DrProClassName["YX_PinPaiName"].ToString();
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            Exc_sql.Close();
        }

        return str;
    }
    //美化一些东西

    public string Ret_stat(int bs, string str)
    {
        string s = "";
        if (bs == 1)
        {
            s = "<span style='color:red'>" + str + "</span>";
        }
        else
        {
            s = "<span style='color:#cccccc'>" + str + "</span>";
        }
        return s;
    }
    #endregion

    #region 鼠标经过行颜色突出
    /// <summary>
    /// Gives each data row a background, a hand cursor and hover colours as client-side attributes.
    /// </summary>
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Header, footer and pager items have ItemIndex -1 and are skipped.
        if (e.Item.ItemIndex == -1)
        {
            return;
        }

        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("style", "cursor:hand");
        // The attribute name holds "=this.style.backgroundColor", so the rendered text reads
        // onMouseOver=this.style.backgroundColor="#EDEBEF", an inline handler that sets the
        // colour.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    #endregion

    #region 批量操作
    /// <summary>
    /// Applies the DropDownList1 action to the checked products. Actions 0–7 and 10 need checked
    /// ids, 8 and 9 act on every product, and the page then redirects back to the admin list.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        YX_sql sqlUt = new YX_sql();

        sqlUt.Open();

        string DrId = DropDownList1.SelectedValue;

        // Posted YX_CH checkboxes arrive as one comma-joined string; SafeIdList turns it into a
        // list of integers, or null if any part isn't one, so no id-based action runs.
        string YX_CH = SafeIdList(Request.Form["YX_CH"]);

        string sql = "";

        if (YX_CH != "" && YX_CH != null)
        {
            if (DrId == "0")//上架
            {
                sql = "update YX_Product set YX_Veri=1 where YX_ID in (" + YX_CH + ")";
            }
            else if (DrId == "1")//删除选定的商品
            {
                //删除图片
                sql = "select YX_Spic from YX_Product where YX_ID in (" + YX_CH + ")";

                // Fill opens the connection if needed, so the small-image paths can be read before
                // the rows are deleted.
                SqlDataAdapter thisAdapter = new SqlDataAdapter(sql, sqlUt.con);

                SqlCommand thisCommand = new SqlCommand(sql);

                DataSet thisDataSet = new DataSet();

                thisAdapter.Fill(thisDataSet, "tbl");

                for (int i = 0; i < thisDataSet.Tables[0].Rows.Count; i++)
                {

                    string S = thisDataSet.Tables[0].Rows[i][0].ToString();

                    // Only the file name is kept, with both \ and / treated as separators, so a
                    // stored value like "a/b\c.jpg" maps to YX_UpFile\Small\c.jpg two folders
                    // above this page.
                    string filePath = Server.MapPath("..\\..\\") + "YX_UpFile\\Small\\" + Path.GetFileName(S.Replace('\\', '/'));   //只取文件名（\ 与 / 都作分隔），小图都在该文件夹

                    if (File.Exists(filePath))  //如果存在的话就删除
                    {
                        File.Delete(filePath);    //删除物理路径
                    }
                }
                // The image files are removed first because the paths can no longer be read once
                // the rows are deleted.
                sql = "delete from YX_Product where YX_ID in (" + YX_CH + ")";
            }
            else if (DrId == "2")//设为代销商品
            {
                sql = "update YX_Product set YX_Sm=1 where YX_ID in (" + YX_CH + ")";
            }
            else if (DrId == "3")//设为自营商品
            {
                sql = "update YX_Product set YX_Sm=0 where YX_ID in (" + YX_CH + ")";
            }
            else if (DrId == "4")//设为特价商品
            {
                sql = "update YX_Product set YX_TPrice=1 where YX_ID in (" + YX_CH + ")";
            }
            else if (DrId == "5")//设为普通商品
            {
                sql = "update YX_Product set YX_TPrice=0 where YX_ID in (" + YX_CH + ")";
            }
            else if (DrId == "6")//设为推荐商品
            {
                sql = "update YX_Product set YX_Tj=1 where YX_ID in (" + YX_CH + ")";
            }
            else if (DrId == "7")//设为非推荐商品
            {
                sql = "update YX_Product set YX_Tj=0 where YX_ID in (" + YX_CH + ")";
            }
            else if (DrId == "10")//下架
            {
                sql = "update YX_Product set YX_Veri=0 where YX_ID in (" + YX_CH + ")";
            }
        }

        if (DrId == "8")//删除所有商品
        {
            string phpath = Server.MapPath("..\\..\\") + "YX_UpFile\\Small";
            //删除Samll文件夹下面的所有文件和文件夹
            if (Directory.Exists(phpath))
            {
                // GetFileSystemEntries returns files and subfolders but only files are deleted.
                // Directory.Delete without the recursive flag needs the folder to be empty, so
                // this assumes Small holds no subfolders.
                string[] fileList = Directory.GetFileSystemEntries(phpath);
                //判断所指的文件是否存在
                foreach (string file in fileList)
                {

                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }

                }
                Directory.Delete(phpath);
                // The folder is recreated so later small-image uploads still have a place to go.
                Directory.CreateDirectory(phpath);   //上传的小图仍存入该文件夹
                Response.Write(phpath + " 文件夹删除成功");
            }
            else
            {
                Directory.CreateDirectory(phpath);
            }
            sql = "delete from YX_Product";
        }
        else if (DrId == "9")//上架所有商品
        {
            sql = "update YX_Product set YX_Veri=1";
        }
        // sql is still "" when no action applies, for example an id-based action with nothing
        // checked, so nothing is run.
        if (sql != "") sqlUt.YX_ExecSql(sql);   //未选商品时只有8、9有语句
        sqlUt.Close();
        // The redirect reloads the list with YX_FS=Admin, so refreshing the browser does not post
        // the action again.
        Response.Redirect("AddProduct.aspx?YX_FS=Admin");
    }

    /// <summary>
    /// Turns "3, 5,7" into "3,5,7". Returns null if any part fails int.TryParse (e.g. "3,x" or
    /// "3,,5"), and returns null or "" as given.
    /// </summary>
    private static string SafeIdList(string ids)
    {
        if (ids == null || ids == "")
        {
            return ids;
        }
        string[] parts = ids.Split(',');
        StringBuilder result = new StringBuilder();
        foreach (string part in parts)
        {
            int value;
            if (!int.TryParse(part.Trim(), out value))
            {
                return null;
            }
            if (result.Length > 0)
            {
                result.Append(",");
            }
            result.Append(value);
        }
        return result.ToString();
    }

    /// <summary>
    /// Maps 1 to true and any other value to false.
    /// </summary>
    public bool RetBool(int Stat)
    {
        bool str = false;
        if (Stat == 1)
        {
            str = true;
        }
        else
        {
            str = false;
        }
        return str;
    }
    #endregion

    #region 绑定品牌选择

    /// <summary>
    /// Without YX_ID, the brand list gets only a selected "无品牌" item with value 0. With YX_ID, it
    /// lists the brands of that category, or the same placeholder when there are none.
    /// </summary>
    public void binPinPai()
    {
        Exc_sql.Open();

        string sql = "";

        ListItem lt = new ListItem();  //定义ListItem

        if (Request["YX_ID"] == null)
        {
            lt.Selected = true;
            lt.Text = "无品牌";   //文本名
            lt.Value = "0";  //值
            DropDownList2.Items.Add(lt);

        }
        else
        {

            sql = "select * from YX_PinPai where YX_ClassID=" + Convert.ToInt16(Request["YX_ID"]);

            SqlCommand scmd = new SqlCommand(sql, Exc_sql.con);

            // CloseConnection closes Exc_sql.con when the reader closes, so the adapter below
            // opens the connection itself when it fills the data.
            SqlDataReader dr = scmd.ExecuteReader(CommandBehavior.CloseConnection);

            int im = 0;

            if (dr.Read())
            {
                im = 1;
            }
            dr.Close();

            if (im == 1)
            {


                SqlDataAdapter thisAdapter = new SqlDataAdapter(sql, Exc_sql.con);
                DataSet thisDataSet = new DataSet();
                thisAdapter.Fill(thisDataSet, "tabP");

                DropDownList2.DataSource = thisDataSet.Tables["tabP"].DefaultView;
                DropDownList2.DataValueField = "YX_ID";
                DropDownList2.DataTextField = "YX_PinPaiName";
                DropDownList2.DataBind();
            }
            else
            {
                lt.Selected = true;
                lt.Text = "无品牌";   //文本名
                lt.Value = "0";  //值
                DropDownList2.Items.Add(lt);
            }

            dr.Close();
        }

    }
    #endregion

    #region 分类编号绑定
    /// <summary>
    /// Renders the category select with each option's value as its YX_ID and marks the
    /// Request["YX_ID"] category selected. Changing it calls a client-side load() with the new
    /// value.
    /// </summary>
    public string ss()
    {
        Exc_sql.Open();

        string sql = "select * from YX_productClass order by YX_RootID,YX_OrderID ";

        SqlDataAdapter da = new SqlDataAdapter(sql, Exc_sql.con);

        DataSet ds = new DataSet();

        da.Fill(ds, "Html");

        DataTable dt = ds.Tables["Html"];

        string str = "";

        int classroot = 0;

        if (Request["YX_ID"] == null)
        {
            classroot = 0;
        }
        else
        {
            classroot = Convert.ToInt16(Request["YX_ID"]);
        }
        str = "<select id=classroot name=classroot runat=server onchange=load(this.options[this.selectedIndex].value)>";
        for (int i = 0; i < dt.Rows.Count; i++)
        {

            DataRow row = dt.Rows[i];
            string str2 = null;
            if (classroot == Convert.ToInt16(row["YX_ID"]))
            {
                str = str + "<option value=" + row["YX_ID"] + " selected=selected>";
            }
            else
            {
                str = str + "<option value=" + row["YX_ID"] + ">";
            }

            // Top-level categories get one &nbsp;. Others get two per YX_DePath level plus "├",
            // e.g. depth 2 gives four &nbsp; before "├Name".
            if (Convert.ToInt16(row["YX_ParentID"]) == 0)
            {
                str = str + "&nbsp;" + row["YX_ClassName"].ToString();
            }
            else
            {
                int depath = Convert.ToInt16(row["YX_DePath"]);
                for (int j = 0; j < depath; j++)
                {
                    str2 = str2 + "&nbsp;&nbsp;";
                }

                str = str + str2 + "├" + row["YX_ClassName"].ToString();
            }
            str += "</option>";
        }
        Exc_sql.Close();
        str += "</select>";
        return str;
    }
    #endregion

    #region 根据商品类别返回分类编号

    /// <summary>
    /// Same tree as ss, but it has no onchange, starts with a value-0 "请选择分类" option and preselects
    /// the classroot query value. Button1_Click and sic read the posted value.
    /// </summary>
    public string ss1()
    {
        Exc_sql.Open();

        string sql = "select * from YX_productClass order by YX_RootID,YX_OrderID ";

        SqlDataAdapter da = new SqlDataAdapter(sql, Exc_sql.con);

        DataSet ds = new DataSet();

        da.Fill(ds, "Html");

        DataTable dt = ds.Tables["Html"];

        string str = "";

        int classroot = 0;

        if (Request.QueryString["classroot"] == null)
        {
            classroot = 0;
        }
        else if (Request.QueryString["classroot"] != "")
        {
            classroot = Convert.ToInt16(Request.QueryString["classroot"]);
        }
        else
        {
            classroot = 0;
        }

        str = "<select id=classroot name=classroot ><option value=0 selected=selected>请选择分类</option>";
        for (int i = 0; i < dt.Rows.Count; i++)
        {

            DataRow row = dt.Rows[i];
            string str2 = null;
            if (classroot == Convert.ToInt16(row["YX_ID"]))
            {
                str = str + "<option value=" + row["YX_ID"] + " selected=selected>";
            }
            else
            {
                str = str + "<option value=" + row["YX_ID"] + ">";
            }

            if (Convert.ToInt16(row["YX_ParentID"]) == 0)
            {
                str = str + "&nbsp;" + row["YX_ClassName"].ToString();
            }
            else
            {
                int depath = Convert.ToInt16(row["YX_DePath"]);
                for (int j = 0; j < depath; j++)
                {
                    str2 = str2 + "&nbsp;&nbsp;";
                }

                str = str + str2 + "├" + row["YX_ClassName"].ToString();
            }
            str += "</option>";
        }
        Exc_sql.Close();
        str += "</select>";
        return str;
    }

    /// <summary>
    /// Renders the brand select with a value-0 "请选择品牌" option first and preselects the pinpai query
    /// value. bind and sic use it as a filter.
    /// </summary>
    public string ss2()
    {
        Exc_sql.Open();

        string sql = "select * from YX_PinPai";

        SqlDataAdapter da = new SqlDataAdapter(sql, Exc_sql.con);

        DataSet ds = new DataSet();

        da.Fill(ds, "Html");

        DataTable dt = ds.Tables["Html"];

        string str = "";
        int pinpai = 0;

        if (Request.QueryString["pinpai"] == null)
        {
            pinpai = 0;
        }
        else if (Request.QueryString["pinpai"] != "")
        {
            pinpai = Convert.ToInt16(Request.QueryString["pinpai"]);
        }
        else
        {
            pinpai = 0;
        }

        str = "<select id=pinpai name=pinpai ><option value=0 selected=selected>请选择品牌</option>";
        for (int i = 0; i < dt.Rows.Count; i++)
        {

            DataRow row = dt.Rows[i];

            if (pinpai == Convert.ToInt16(row["YX_ID"]))
            {
                str = str + "<option value=" + row["YX_ID"] + " selected=selected>";
            }
            else
            {
                str = str + "<option value=" + row["YX_ID"] + ">";
            }

            str = str + row["YX_PinPaiName"].ToString();

        }
        str += "</option>";
        Exc_sql.Close();
        str += "</select>";
        return str;

    }
    #endregion



    /// <summary>
    /// Returns YX_ProSH from the first YX_WebInfo row, or 0 when there is none. CloseConnection
    /// closes the connection when the reader is closed.
    /// </summary>
    public int RetSH()
    {
        int i = 0;
        string sql = "select  YX_ProSH from YX_WebInfo";

        Exc_sql.Open();

        SqlCommand scmd = new SqlCommand(sql, Exc_sql.con);

        SqlDataReader dr = scmd.ExecuteReader(CommandBehavior.CloseConnection);

        if (dr.Read())
        {
            i = Convert.ToInt32(dr[0]);
        }

        dr.Close();
        dr.Dispose();

        return i;

    }

}
