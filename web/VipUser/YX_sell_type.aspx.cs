/*
 * Lets a member list a product for sale in two steps on one page. On first load it fills a
 * drop-down with categories remembered in the "use" cookie and keeps the sale type from the query
 * string in a hidden field, while ss renders the list of root categories. nextID_Click picks the
 * deepest category posted, switches from the category panel to the entry panel for that sale type,
 * decides whether the brand and attribute sections appear, and adds the category to the cookie.
 * product_sx, product_pp and Transactions render parts of the entry form as HTML strings.
 * Button1_Click reads the posted form, optionally uploads a picture, saves the product and links
 * to its page.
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


public partial class VipUser_YX_sell_type : System.Web.UI.Page
{

    /// <summary>
    /// Shared by every method here: its con feeds the adapters and commands, and ss and
    /// Button1_Click open or close it around their own queries.
    /// </summary>
    private YX_sql Exc_sql = new YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ddl.Items.Clear();
            // A fixed header entry comes first, and the remembered categories are added after it
            // in cookie order.
            ddl.Items.Add("曾经用过的类别");

            if (Request.Cookies["use"] != null)
            {
                // Values[0] is the first value in the cookie, which nextID_Click writes under the
                // key "classid" as comma-separated category ids, for example "12,37".
                string classid = Request.Cookies["use"].Values[0];
                string[] ls = classid.Split(',');
                foreach (string s in ls)
                {
                    string sql = "select YX_ClassName from YX_productClass where YX_ID=@id ";
                    SqlDataAdapter sda = new SqlDataAdapter(sql, Exc_sql.con);
                    sda.SelectCommand.Parameters.AddWithValue("@id", s);
                    DataSet ds = new DataSet();
                    sda.Fill(ds, "tbl");
                    // An id with no matching category, such as an empty segment, is skipped rather
                    // than added as a blank entry.
                    if (ds.Tables[0].Rows.Count == 0) continue;
                    ListItem li = new ListItem();
                    li.Text = ds.Tables[0].Rows[0]["YX_ClassName"].ToString();
                    li.Value = s;
                    ddl.Items.Add(li);
                }
            }

            // cSellType must be in the query string or ToString throws; nextID_Click later treats
            // 1 as one sale type and any other number as the second.
            string sell_type = Request.QueryString["cSellType"].ToString();
            HiddenField1.Value = sell_type;
            selectype.Visible = true;
        }
    }

    public string ss()
    {
        // ss opens the connection itself and closes it after building the string.
        Exc_sql.Open();

        // Only categories with parent 0 are listed, ordered by YX_RootID and then YX_OrderID.
        string sql = " select * from YX_productClass where yx_parentid=0 order by YX_RootID,YX_OrderID ";
        SqlDataAdapter sda = new SqlDataAdapter(sql, Exc_sql.con);
        DataSet ds = new DataSet();
        sda.Fill(ds, "Html");
        DataTable dt = ds.Tables["Html"];
        string html = "";
        int id = 0;
        // A YX_ID request value marks the matching option as selected; Convert.ToInt16 limits it
        // to the range -32768 to 32767.
        if (Request["YX_ID"] == null)
        {
            id = 0;
        }
        else
        {
            id = Convert.ToInt16(Request["YX_ID"]);
        }
        // Changing the selection calls the client function load with the chosen id, the target
        // name 'DropDownList2' and 1.
        html = "<select style='width:180px;' size=14 id=classroot name=classroot onchange=load(this.options[this.selectedIndex].value,'DropDownList2',1)>";
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            DataRow per = dt.Rows[i];

            string s = null;
            int d, j;
            if (id == Convert.ToInt16(per["YX_ID"]))
            {
                html = html + "<option value=" + per["YX_ID"] + " selected=selected>";
            }
            else
            {
                html = html + "<option value=" + per["YX_ID"] + ">";
            }
            if (Convert.ToInt16(per["YX_ParentID"]) == 0)
            {

                html = html + "&nbsp;" + per["YX_ClassName"].ToString() + "-->";
            }

            else
            {
                // Child rows are indented by two non-breaking spaces per depth level, so depth 2
                // gives four before the tree mark.
                d = Convert.ToInt16(per["YX_DePath"]);
                for (j = 0; j < d; j++)
                {
                    s += "&nbsp;&nbsp;";
                }

                html = html + s + "├" + per["YX_ClassName"].ToString();

            }

            html = html + "</option>";
        }
        Exc_sql.Close();
        html = html + "</select>";
        return html;

    }
    protected void nextID_Click(object sender, EventArgs e)
    {
        int root = 0;

        // A missing classroot also lands in the next branch, because Convert.ToInt32 of a null
        // string returns 0, so both cases return before the cookie is touched.
        if (Request["classroot"] == "")
        {
            Error.Text = "请选择商品分类";
            return;
        }

        else if (Convert.ToInt32(Request["classroot"]) == 0)
        {
            Error.Text = "请选择商品分类";
            return;
        }
        else
        {
            int sell_id = Convert.ToInt32 ( HiddenField1.Value);

            // Sale type 1 shows the fixed-price panel and posts yx_gmfs 1; any other value shows
            // the auction panel with a read-only quantity and posts 2, which Button1_Click lowers
            // by one.
            if (sell_id == 1)
            {
                Image1.ImageUrl = "~/images/upload_btn_fixup.gif";
                aprice.Visible = true;
                yx_gmfs.Value = "1";
            }
            else
            {
                Image1.ImageUrl = "~/images/upload_btn_drift.gif";
                dwNum.ReadOnly = true;
                Auction.Visible = true;
                yx_gmfs.Value = "2";
            }
            // Lets the member restart the listing with the same sale type.
            HyperLink1.NavigateUrl = "YX_sell_type.aspx?cSellType=" + sell_id;

            root = Convert.ToInt32(Request["classroot"]);

            // The deepest posted level wins: select2, then select1, then DropDownList2, then
            // classroot. For classroot 3, DropDownList2 15 and select1 empty, root becomes 15.
            if (Request["select2"] != "" && Request["select2"] != null)
            {
                root = Convert.ToInt32(Request["select2"]);
            }
            else if (Request["select1"] != "" && Request["select1"] != null)
            {
                root = Convert.ToInt32(Request["select1"]);
            }
            else if (Request["DropDownList2"] != "" && Request["DropDownList2"] != null)
            {
                root = Convert.ToInt32(Request["DropDownList2"]);
            }
            else
            {
                root = Convert.ToInt32(Request["classroot"]);

            }
            // The brand and attribute sections are shown only when that category has brands or
            // attribute groups to offer.
            if (product_ppdis(root))
            {
                pp.Visible = true;
            }
            if (product_sxdis(root))
            {
                sx.Visible = true;

            }
            // The hidden yx_classid carries the chosen category to product_sx and product_pp
            // during rendering and to Button1_Click on the next post.
            yx_classid.Value = root.ToString();
            classroot.Text = display_root(root);
            selectype.Visible = false;
            insertpro.Visible = true;
            // Shopclass1 receives the logged-in member id held by top_vip1.
            Shopclass1.userid = top_vip1.user_id;
        }

        // Records the category as recently used; if the id is already in the list the handler
        // returns and the cookie stays as it was.
        if (Request.Cookies["use"] != null)
        {
            string classid = Request.Cookies["use"].Values[0];
            string[] ls = classid.Split(',');
            foreach (string s in ls)
            {
                if (s == root.ToString())
                {
                    return;
                }
            }

            // For a cookie "12,37" and root 40 this gives "12,37,40", and the cookie expires one
            // day from now.
            string classids = Request.Cookies["use"].Values[0] + "," + root.ToString();
            // Clearing the response cookies drops any cookie already queued in this response
            // before "use" is written again.
            Response.Cookies.Clear();
            Response.Cookies["use"].Values.Add("classid", classids);
            DateTime datefrom = DateTime.Now;
            Response.Cookies["use"].Expires = datefrom.AddDays(1);
            return;
        }
        // With no cookie yet, the list starts with this id alone.
        Response.Cookies["use"].Values.Add("classid", root.ToString());
        Response.Cookies["use"].Expires = System.DateTime.Now.AddDays(1);
    }


    /// <summary>
    /// Builds a breadcrumb such as "A&gt;&gt;B&gt;&gt;C" for a category from its parent path,
    /// ending with its own name.
    /// </summary>
    private string display_root(int classid)
    {
        string sql = "select YX_ID,YX_classname,YX_parentpath,YX_depath from YX_productclass where YX_id=" + classid + "";
        SqlDataReader re = Exc_sql.Re_dr(sql);
        string root_name = "";
        string prorootname = "";
        string prorootpath = "";
        int depath = 0;
        // Reads the parent path, the category's own name and its depth from the first matching
        // row; with no row, depth stays 0 and the name stays empty.
        if (re.Read())
        {
            prorootpath = re[2].ToString();
            root_name = root_name + re[1].ToString();
            depath = Convert.ToInt32(re[3]);
        }
        re.Close();
        // A depth of 0 means a root category, so its name is returned alone.
        if (depath > 0)
        {
            string[] classdepath;
            classdepath = prorootpath.Split(',');
            // Each id in the parent path is looked up in turn; for path "1,5" with names A and B
            // and own name C the result is "A>>B>>C", and ids with no row are skipped.
            for (int i = 0; i < classdepath.Length; i++)
            {
                Exc_sql.Open();
                sql = "select yx_id,yx_classname from YX_productclass where yx_id=@id";
                SqlCommand cmd = new SqlCommand(sql, Exc_sql.con);
                cmd.Parameters.AddWithValue("@id", classdepath[i]);
                // CommandBehavior.CloseConnection closes the connection when the reader closes,
                // which is why Open is called again on every pass.
                re = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                if (re.Read())
                {
                    prorootname = prorootname + re[1].ToString() + ">>";
                }
                re.Close();

            }

        }
        root_name = prorootname + root_name;
        return root_name;

    }

    /// <summary>
    /// Renders the attribute inputs for the chosen category as HTML.
    /// </summary>
    public string product_sx()
    {
        int root = 0;
        string sx = "";
        string sql = "";
        // The category comes from the hidden yx_classid only when classroot was posted; otherwise
        // root stays 0.
        if (Request["classroot"] != null)
        {
            root = Convert.ToInt32(yx_classid.Value);
        }
        Exc_sql.Open();
        // A non-empty yx_paientcsid makes the category use another category's attributes, and that
        // value replaces root as the @classid parameter.
        sql = "select yx_paientcsid from YX_ProductClass where yx_id=" + root + "";
        SqlDataReader re = Exc_sql.Re_dr(sql);
        if (re.Read())
        {
            sx = re[0].ToString();
        }
        re.Close();
        object classidValue;
        if (sx == null || sx == "")
        {
            // Selects the top-level attribute groups of the class (parent 0) that have at least
            // one child, so groups with no options are left out.
            sql = "select * from yx_prosx where yx_id in (select distinct(yx_parentid) from yx_prosx where yx_parentid in (select yx_id from yx_prosx where yx_classid=@classid and yx_parentid=0 ))";
            classidValue = root;
           
        }
        else
        {
            sql = "select * from yx_prosx where yx_id in (select distinct(yx_parentid) from yx_prosx where yx_parentid in (select yx_id from yx_prosx where yx_classid=@classid and yx_parentid=0 ))";
            classidValue = sx;
        }
        SqlDataAdapter da =new SqlDataAdapter (sql,Exc_sql.con );
        da.SelectCommand.Parameters.AddWithValue("@classid", classidValue);
        DataSet ds = new DataSet ();
        da.Fill(ds,"yx_prosx");
        DataTable dt=ds.Tables[0];
        DataRow  per;
        string s="";
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            per=dt.Rows[i];
            s = s + per["yx_name"].ToString() + ":" ;

            sql = "select * from yx_prosx where yx_parentid=" + per["yx_id"] + "";
            re = Exc_sql.Re_dr(sql);
            
            // A group whose yx_check is not 1 becomes a drop-down with a placeholder value 0; a
            // group with yx_check 1 becomes a row of checkboxes.
            if (Convert.ToInt32(per["yx_check"]) != 1)
            {
                s += "<select name=prosx><option value='0'>请选择</option>";
                while (re.Read())
                {
                    // Every input is named prosx, so all chosen values post together,
                    // comma-joined, under Request.Form["prosx"].
                    s = s + "<option value=" + re["yx_id"] + ">" + re["yx_name"].ToString() + "</option>";
                }
                s += "</select><br>";
                re.Close();
                continue;
            }
           
            while (re.Read())
            {
                s = s + "<input type=checkbox name=prosx value=" + re["yx_id"] + ">" + re["yx_name"].ToString();
            }
            s += "<br>";
            re.Close();

        }


        return s;

    }

    /// <summary>
    /// Renders a drop-down of the brands for the chosen category, with 0 as the placeholder value.
    /// </summary>
    public string product_pp()
    {
        int classroot = 0;

        if (Request["classroot"] != null)
        {
            classroot = Convert.ToInt32(yx_classid.Value);
        }

        // Wrapping the stored list in commas lets "%,5,%" match 5 in "3,5,9" but not 15 or 51.
        string sql = "select yx_id,yx_pinpainame from yx_pinpai where ','+yx_classid+',' like '%," + classroot + ",%'";
        string s = "";
        SqlDataReader re = Exc_sql.Re_dr(sql);
        s += "<select name=propp><option value='0'>请选择</option>";
        while (re.Read())
        {
            s = s + "<option value=" + re["yx_id"] + ">" + re["yx_pinpainame"].ToString() + "</option>";
        }
        s += "</select>";
        re.Close();


        return s;
    }

    /// <summary>
    /// Returns true when at least one brand lists the category, using the same comma match as
    /// product_pp.
    /// </summary>
    public bool product_ppdis(int classid)
    {
        string sql = "select count(yx_id) from yx_pinpai where ','+yx_classid+',' like '%," + classid + ",%'";

        int s = Exc_sql.YX_Execint(sql);
        if (s == 0)
        {

            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Returns true when the category uses another category's attributes, or otherwise when
    /// YX_Execint gives a nonzero result for the attribute group query that product_sx runs.
    /// </summary>
    public bool product_sxdis(int classid)
    {
        string sql = "";

        string sx = "";
        sql = "select yx_paientcsid from YX_ProductClass where yx_id=" + classid + "";
        SqlDataReader re = Exc_sql.Re_dr(sql);
        if (re.Read())
        {
            sx = re[0].ToString();
        }
        re.Close();
        if (sx != "" && sx != null)
        {
            return true;
        }
        else
        {
            sql = "select * from yx_prosx where yx_id in (select distinct(yx_parentid) from yx_prosx where yx_parentid in (select yx_id from yx_prosx where yx_classid="+classid+" and yx_parentid=0 ))";
            int a = Exc_sql.YX_Execint(sql);
            if (a == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
    /// <summary>
    /// Reads the posted form and saves it as a new product, with Show_Msg reporting each invalid or
    /// missing field.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        int uservip_id = top_vip1.user_id;
        int sell_type = 0;
        int class_id = 0;
        string yx_prosx = "";
        string yx_propinpai = "";
        string content = "";
        string pro_title = "";
        int skropt = 0;
        int dwnum = 0;
        int validday = 0;
        int sf = 0;
        int cs = 0;
        int yb = 0;
        int bx = 0;
        int hp = 0;
        int shopid = 0;
        int pro_sj = 0;
        int sendType = 0;
        int transtype = 0;
        double normalMailPrice = 0;
        double expressMailPrice = 0;
        double purchasePrice = 0;
        int opNum = 0;
        double minPrice = 0;
        double priceAdd = 0;
        int n_num = 0;

        if (Request["yx_classid"] == null)
        {
            ChangeHope.ChangeHope_fc.Show_Msg("请选择商品分类");
        }
        else
        {
            class_id = Convert.ToInt32(Request["yx_classid"]);
        }
        // For a group buy, num must pass RteNum, and when dwNum is numeric, num must not exceed
        // it.
        if (CheckBox1.Checked)
        {
            if (!ChangeHope.ChangeHope_fc.RteNum(this.Request["num"]))
            {
                ChangeHope.ChangeHope_fc.Show_Msg("请输入团购数量");
            }
            else
            {
                n_num = Convert.ToInt32(this.Request["num"]);
                if (ChangeHope.ChangeHope_fc.RteNum(Request.Form["dwNum"]) && n_num > Convert.ToInt32(Request.Form["dwNum"]))
                {
                    ChangeHope.ChangeHope_fc.Show_Msg("团购数量超出商品数量");
                }
            }
        }
        if (Request.Form["stitle"] == null)
        {
            ChangeHope.ChangeHope_fc.Show_Msg("请填写商品名称");
        }
        else
        {
            pro_title = Request.Form["stitle"];
        }


        if (Request.Form["prosx"] != null)
        {
            yx_prosx = Request.Form["prosx"];
        }

        if (Request.Form["propp"] != null)
        {
            yx_propinpai = Request.Form["propp"];
        }

        if (Request.Form["content"] != null)
        {
            content = Request.Form["content"];
        }
        else
        {
            ChangeHope.ChangeHope_fc.Show_Msg("请填写商品说明");
        }

        // Convert.ToInt32 of a field that was not posted returns 0, so absent selections such as
        // SkinStyle are stored as 0.
        skropt = Convert.ToInt32(Request.Form["SkinStyle"]);

        if (Request.Form["dwNum"] != null)
        {
            if (!ChangeHope.ChangeHope_fc.RteNum(Request.Form["dwNum"]))
            {
                ChangeHope.ChangeHope_fc.Show_Msg("商品数量必须为数字");
            }
            else
            {
                dwnum = Convert.ToInt32(Request.Form["dwNum"]);
            }
        }
        else
        {
            ChangeHope.ChangeHope_fc.Show_Msg("请填写商品数量");
        }

        validday = Convert.ToInt32(Request.Form["dwValidDuration"]);
        if (Request.Form["prov"] != null)
        {
            sf = Convert.ToInt32(Request.Form["prov"]);
        }
        if (Request.Form["city"] != null)
        {
            cs = Convert.ToInt32(Request.Form["city"]);
        }
        yb = Convert.ToInt32(Request.Form["cNewType"]);
        bx = Convert.ToInt32(Request.Form["cRepairType"]);
        hp = Convert.ToInt32(Request.Form["cInvoiceType"]);
        if (Request.Form["sShopClassid"] != null)
        {
            shopid = Convert.ToInt32(Request.Form["sShopClassid"]);
        }
        pro_sj = Convert.ToInt32(Request.Form["pro_sjsj"]);
        transtype = Convert.ToInt32(Request.Form["cTransportType"]);
        if (Request.Form["dwNormalMailPrice"] != null)
        {
            normalMailPrice = Convert.ToDouble(Request.Form["dwNormalMailPrice"]);
        }
        if (Request.Form["dwExpressMailPrice"] != null)
        {
            expressMailPrice = Convert.ToDouble(Request.Form["dwExpressMailPrice"]);
        }
        if (Request.Form["dwPrice_bin"] != null)
        {
            purchasePrice = Convert.ToDouble(Request.Form["dwPrice_bin"]);
        }
        if (Request.Form["dwOpNum"] != null)
        {
            opNum = Convert.ToInt32(Request.Form["dwOpNum"]);
        }
        if (Request.Form["dwPrice_auc"] != null)
        {
            minPrice = Convert.ToDouble(Request.Form["dwPrice_auc"]);
        }

        if (Request.Form["dwPriceToAdd"] != null)
        {
            priceAdd = Convert.ToDouble(Request.Form["dwPriceToAdd"]);
        }
        sendType = Convert.ToInt32(Request.Form["cSendType"]);

        if (Request.Form["yx_gmfs"] != null)
        {
            // yx_gmfs 1 or 2, set in nextID_Click, is stored as 0 or 1.
            sell_type = Convert.ToInt32(Request.Form["yx_gmfs"]) - 1;
        }
        else
        {
            ChangeHope.ChangeHope_fc.Show_Msg("参数错误");
        }
        // For the auction type the starting price dwPrice_auc is saved as the product price.
        if (sell_type == 1)
        {
            purchasePrice = minPrice;
        }
        string path = "";
        UploadFilePic up;
        // A picture is uploaded only when a file was chosen, limited to the listed extensions and
        // a FileLength of 50; otherwise path stays empty.
        if (photo.FileName != null && photo.FileName != "")
        {
            up = new UploadFilePic();

            up._dirUrl = "\\YX_UpFile\\Small\\";
            up._weburl = "YX_UpFile/Small/";
            up._PicType = "jpeg|jpg|bmp|gif";
            up.FileLength = 50;

            up.UploadPic(photo);
            path = up._NewFileName;
        }

        string copy = "";
        // The group-buy choice is saved as a text marker in comitys rather than as a flag.
        if (CheckBox1.Checked)
        {
            copy = "团购";
        }

        // The product object is opened, filled from the values gathered above, saved by
        // Add_Praduct and closed.
        ChangHope_Product product = new ChangHope_Product();
        product.Open();
        product.YXUserid = uservip_id;
        product.YXClass = class_id;
        product.YXProductName = pro_title;
        product.YXProsxid = yx_prosx;
        product.YXproskin = skropt;
        product.YXPinPai = yx_propinpai;
        product.YXSpic = path;
        product.YXProCon = content;
        product.YXKcNum = dwnum;
        product.YXProyxq = validday;
        product.YXProsf = sf;
        product.YXProcs = cs;
        product.YXProyb = yb;
        product.YXProbx = bx;
        product.YXProhp = hp;
        product.YXProSHopclass = shopid;
        product.YXsj = pro_sj;
        product.YXProyfdyf = transtype;
        product.YXPropy = normalMailPrice;
        product.YXProkd = expressMailPrice;
        product.YXProPrice = purchasePrice;
        product.YXProgmcount = opNum;
        product.YXProjjpd = priceAdd;
        product.YXProjyfs = sendType;
        product.YXProgmfs = sell_type;
        product.comitys = copy;
        product.yx_num = n_num;

        product.Add_Praduct();
        product.Close();
        insertpro.Visible = false;
        panel3.Visible = true;
        // The member's product with the highest yx_id is taken as the one just added, and its id
        // builds the link to the product page.
        int newpro = Exc_sql.YX_Execint("select top 1 yx_id from yx_product where yx_userid=" + top_vip1.user_id + " order by yx_id desc");

        HyperLink2.NavigateUrl = "../showproduct.aspx?yx_mid=" + newpro;
        Exc_sql.Close();

    }

    /// <summary>
    /// Renders the cSendType payment choices that Button1_Click reads on submit; members with a
    /// YX_Onlinepayment row where YX_Hankok is 1 get option 4 first and preselected, and others get
    /// option 1 preselected.
    /// </summary>
    public string Transactions()
    {
        int num = Exc_sql.YX_Execint("select count(*) from YX_Onlinepayment where YX_Hankok=1 and yx_userid=" + top_vip1.user_id + "");
        string sendtypeval = "";
        if (num > 0)
        {
            sendtypeval = "<input type=radio value = 4  name=cSendType checked>支付宝支付<br><input type=radio value = 1 name=cSendType>款到发货&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;（支持银行转帐、邮局汇款等）<br />";
            sendtypeval += "<input type=radio value = 2  name=cSendType>货到付款&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; （支持物流公司代收货款）<br />";
            sendtypeval += "<input type=radio value = 3 name=cSendType>见商品详情描述<br />";
        }
        else
        {
            sendtypeval = "<input type=radio value = 1 name=cSendType checked>款到发货&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;（支持银行转帐、邮局汇款等）<br />";
            sendtypeval += "<input type=radio value = 2  name=cSendType>货到付款&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; （支持物流公司代收货款）<br />";
            sendtypeval += "<input type=radio value = 3 name=cSendType>见商品详情描述<br />";

        }
        return sendtypeval;
    }
}
