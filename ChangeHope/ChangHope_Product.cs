/*
 * Maps one row of YX_Product to the properties of a single object and back. Add_Praduct builds a
 * parameterized insert from two parallel arrays, one of column names and one of current property
 * values. SelectPro fills the properties from one row read by ID on the inherited connection.
 * Getprosj works out the seconds left on a listing from its add time and validity in days, and
 * updatepaipai flags expired auctions with one update statement. The Txt, Int and Dbl helpers turn
 * null strings and DBNull values into "" or 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ChangeHope
{
    /// <summary>
    /// 商品：各属性对应 YX_Product 表的一列（见各属性说明）。
    /// Add_Praduct 按属性添加一件商品，SelectPro 按编号把一件商品读入属性。
    /// </summary>
    public class ChangHope_Product : ChangHope_DB
    {
        #region 属性
        /// <summary>商品名称 YX_ProductName</summary>
        public string YXProductName { get; set; }
        /// <summary>所属分类 YX_Class</summary>
        public int YXClass { get; set; }
        /// <summary>商品编码 YX_BMa</summary>
        public string YBMa { get; set; }
        /// <summary>搜索关键字 YX_KeysWords</summary>
        public string YXKeysWords { get; set; }
        /// <summary>特价商品 YX_TPrice（1 是）</summary>
        public int YXTPrice { get; set; }
        /// <summary>推荐商品 YX_Tj（1 是）</summary>
        public int YXTj { get; set; }
        /// <summary>代销（首页）商品 YX_Sm（1 是）</summary>
        public int YXSm { get; set; }
        /// <summary>显示 YX_display（1 是）</summary>
        public int YXDisplay { get; set; }
        /// <summary>小图 YX_Spic</summary>
        public string YXSpic { get; set; }
        /// <summary>大图 YX_Bpic</summary>
        public string YXBpic { get; set; }
        /// <summary>商品简介 YX_ProCon</summary>
        public string YXProCon { get; set; }
        /// <summary>商品详细介绍 YX_ProXXCon</summary>
        public string YXProXXCon { get; set; }
        /// <summary>商品重量 YX_ProWeight</summary>
        public int YXProWeight { get; set; }
        /// <summary>商品单位 YX_ProDw</summary>
        public string YXProDw { get; set; }
        /// <summary>允许代收 YX_YnDs（1 是）</summary>
        public int YXYnDs { get; set; }
        /// <summary>预计补货时间 YX_YnNum</summary>
        public int YXYnNum { get; set; }
        /// <summary>推荐级别 YX_StarNum</summary>
        public int YXStarNum { get; set; }
        /// <summary>库存数目 YX_KcNum</summary>
        public int YXKcNum { get; set; }
        /// <summary>已售数目 YX_XSNum</summary>
        public int YXXSNum { get; set; }
        /// <summary>浏览次数 YX_ViewNum</summary>
        public int YXViewNum { get; set; }
        /// <summary>价格（市场价、一口价或拍卖起价）YX_ProPrice</summary>
        public double YXProPrice { get; set; }
        /// <summary>各会员等级的价格，按等级编号顺序以逗号分隔 YX_ProDZ</summary>
        public string YXProDZ { get; set; }
        /// <summary>所送积分 YX_JF</summary>
        public int YXJF { get; set; }
        /// <summary>所属品牌编号 YX_PinPai</summary>
        public string YXPinPai { get; set; }
        /// <summary>上架 YX_Veri（1 上架，0 下架）</summary>
        public int YXVeri { get; set; }
        /// <summary>发布商品的会员编号 YX_UserId</summary>
        public int YXUserid { get; set; }
        /// <summary>商品参数编号，以逗号分隔 YX_Prosxid</summary>
        public string YXProsxid { get; set; }
        /// <summary>商品页风格编号 YX_proskin</summary>
        public int YXproskin { get; set; }
        /// <summary>有效期（天）YX_Proyxq</summary>
        public int YXProyxq { get; set; }
        /// <summary>所在省 YX_Prosf</summary>
        public int YXProsf { get; set; }
        /// <summary>所在市 YX_Procs</summary>
        public int YXProcs { get; set; }
        /// <summary>新旧程度 YX_Proyb</summary>
        public int YXProyb { get; set; }
        /// <summary>保修 YX_Probx（1 有）</summary>
        public int YXProbx { get; set; }
        /// <summary>发票 YX_Prohp（1 有）</summary>
        public int YXProhp { get; set; }
        /// <summary>店铺内分类 YX_shopclassid</summary>
        public int YXProSHopclass { get; set; }
        /// <summary>状态 YX_zt（0 出售中，1 在仓库中）</summary>
        public int YXsj { get; set; }
        /// <summary>运费方式 YX_Proyfdyf（1 卖家承担运费）</summary>
        public int YXProyfdyf { get; set; }
        /// <summary>平邮运费 YX_Propy</summary>
        public double YXPropy { get; set; }
        /// <summary>快递运费 YX_Prokd</summary>
        public double YXProkd { get; set; }
        /// <summary>每次购买数量 YX_Progmcount</summary>
        public int YXProgmcount { get; set; }
        /// <summary>加价幅度 YX_Projjpd</summary>
        public double YXProjjpd { get; set; }
        /// <summary>交易（付款）方式 yx_jyfs</summary>
        public int YXProjyfs { get; set; }
        /// <summary>购买方式 YX_Progmfs（0 一口价，1 拍卖）</summary>
        public int YXProgmfs { get; set; }
        /// <summary>团购标记 YX_Comity（"团购"）</summary>
        public string comitys { get; set; }
        /// <summary>团购数量 YX_num</summary>
        public int yx_num { get; set; }
        /// <summary>添加时间 YX_Addtime</summary>
        public string addsj { get; set; }
        /// <summary>自定义字段名称 zdname1..zdname10 与字段值 zdvalue1..zdvalue10（同名列）</summary>
        public string zdname1 { get; set; }
        public string zdname2 { get; set; }
        public string zdname3 { get; set; }
        public string zdname4 { get; set; }
        public string zdname5 { get; set; }
        public string zdname6 { get; set; }
        public string zdname7 { get; set; }
        public string zdname8 { get; set; }
        public string zdname9 { get; set; }
        public string zdname10 { get; set; }
        /// <summary>
        /// Each zdvalueN goes with zdnameN of the same number. Both are stored in separate columns
        /// with the same name as the property.
        /// </summary>
        public string zdvalue1 { get; set; }
        public string zdvalue2 { get; set; }
        public string zdvalue3 { get; set; }
        public string zdvalue4 { get; set; }
        public string zdvalue5 { get; set; }
        public string zdvalue6 { get; set; }
        public string zdvalue7 { get; set; }
        public string zdvalue8 { get; set; }
        public string zdvalue9 { get; set; }
        public string zdvalue10 { get; set; }
        #endregion

        /// <summary>按属性添加一件商品，添加时间为当前时间</summary>
        public void Add_Praduct()
        {
            // cols and vals are matched by position, and both hold 63 entries. A column added here
            // needs its value at the same index in vals, or every later parameter gets the wrong
            // value. YX_XSNum, YX_ViewNum and YX_Addtime are not written here; SelectPro only
            // reads them back.
            string[] cols = {
                "YX_ProductName", "YX_Class", "YX_BMa", "YX_KeysWords", "YX_TPrice", "YX_Tj", "YX_Sm", "YX_display",
                "YX_Spic", "YX_Bpic", "YX_ProCon", "YX_ProXXCon", "YX_ProWeight", "YX_ProDw", "YX_YnDs", "YX_YnNum",
                "YX_StarNum", "YX_KcNum", "YX_ProPrice", "YX_ProDZ", "YX_JF", "YX_PinPai", "YX_Veri", "YX_UserId",
                "YX_Prosxid", "YX_proskin", "YX_Proyxq", "YX_Prosf", "YX_Procs", "YX_Proyb", "YX_Probx", "YX_Prohp",
                "YX_shopclassid", "YX_zt", "YX_Proyfdyf", "YX_Propy", "YX_Prokd", "YX_Progmcount", "YX_Projjpd",
                "yx_jyfs", "YX_Progmfs", "YX_Comity", "YX_num",
                "zdname1", "zdname2", "zdname3", "zdname4", "zdname5", "zdname6", "zdname7", "zdname8", "zdname9", "zdname10",
                "zdvalue1", "zdvalue2", "zdvalue3", "zdvalue4", "zdvalue5", "zdvalue6", "zdvalue7", "zdvalue8", "zdvalue9", "zdvalue10" };
            // Txt is needed because SqlClient treats a parameter whose value is a C# null as not
            // supplied, and the insert would then fail.
            object[] vals = {
                Txt(YXProductName), YXClass, Txt(YBMa), Txt(YXKeysWords), YXTPrice, YXTj, YXSm, YXDisplay,
                Txt(YXSpic), Txt(YXBpic), Txt(YXProCon), Txt(YXProXXCon), YXProWeight, Txt(YXProDw), YXYnDs, YXYnNum,
                YXStarNum, YXKcNum, YXProPrice, Txt(YXProDZ), YXJF, ChangeHope_fc.Checknumber(YXPinPai), YXVeri, YXUserid,
                Txt(YXProsxid), YXproskin, YXProyxq, YXProsf, YXProcs, YXProyb, YXProbx, YXProhp,
                YXProSHopclass, YXsj, YXProyfdyf, YXPropy, YXProkd, YXProgmcount, YXProjjpd,
                YXProjyfs, YXProgmfs, Txt(comitys), yx_num,
                Txt(zdname1), Txt(zdname2), Txt(zdname3), Txt(zdname4), Txt(zdname5), Txt(zdname6), Txt(zdname7), Txt(zdname8), Txt(zdname9), Txt(zdname10),
                Txt(zdvalue1), Txt(zdvalue2), Txt(zdvalue3), Txt(zdvalue4), Txt(zdvalue5), Txt(zdvalue6), Txt(zdvalue7), Txt(zdvalue8), Txt(zdvalue9), Txt(zdvalue10) };
            // Example: the first two columns give "(YX_ProductName,YX_Class,...) values
            // (@YX_ProductName,@YX_Class,...)". Joining with ",@" puts @ before every name except
            // the first, which gets it from the literal before the join.
            SqlCommand cmd = new SqlCommand("insert into YX_Product (" + string.Join(",", cols) + ") values (@" + string.Join(",@", cols) + ")", con);
            for (int i = 0; i < cols.Length; i++)
                cmd.Parameters.AddWithValue("@" + cols[i], vals[i]);
            Exec(cmd);
        }

        /// <summary>按编号把一件商品读入各属性；没有该商品时属性不变</summary>
        public void SelectPro(int YX_ID)
        {
            // Re_dr needs the connection open before it can return a reader, which is why Open
            // comes first.
            Open();
            SqlDataReader dr = Re_dr(YX_ID, "YX_Product");
            try
            {
                // A missing row leaves all properties unchanged; the finally block still closes
                // the reader.
                if (!dr.Read())
                    return;
                YXProductName = dr["YX_ProductName"].ToString();
                // Int maps DBNull to 0. Text columns use ToString instead, which gives "" for
                // DBNull.
                YXClass = Int(dr["YX_Class"]);
                YBMa = dr["YX_BMa"].ToString();
                YXKeysWords = dr["YX_KeysWords"].ToString();
                YXTPrice = Int(dr["YX_TPrice"]);
                YXTj = Int(dr["YX_Tj"]);
                YXSm = Int(dr["YX_Sm"]);
                YXDisplay = Int(dr["YX_display"]);
                YXSpic = dr["YX_Spic"].ToString();
                YXBpic = dr["YX_Bpic"].ToString();
                YXProCon = dr["YX_ProCon"].ToString();
                YXProXXCon = dr["YX_ProXXCon"].ToString();
                YXProWeight = Int(dr["YX_ProWeight"]);
                YXProDw = dr["YX_ProDw"].ToString();
                YXYnDs = Int(dr["YX_YnDs"]);
                YXYnNum = Int(dr["YX_YnNum"]);
                YXStarNum = Int(dr["YX_StarNum"]);
                YXKcNum = Int(dr["YX_KcNum"]);
                YXXSNum = Int(dr["YX_XSNum"]);
                YXViewNum = Int(dr["YX_ViewNum"]);
                // Dbl maps a DBNull price to 0.
                YXProPrice = Dbl(dr["YX_ProPrice"]);
                YXProDZ = dr["YX_ProDZ"].ToString();
                YXJF = Int(dr["YX_JF"]);
                YXPinPai = dr["YX_PinPai"].ToString();
                YXVeri = Int(dr["YX_Veri"]);
                YXUserid = Int(dr["YX_UserId"]);
                YXProsxid = dr["YX_Prosxid"].ToString();
                YXproskin = Int(dr["YX_proskin"]);
                YXProyxq = Int(dr["YX_Proyxq"]);
                YXProsf = Int(dr["YX_Prosf"]);
                YXProcs = Int(dr["YX_Procs"]);
                YXProyb = Int(dr["YX_Proyb"]);
                YXProbx = Int(dr["YX_Probx"]);
                YXProhp = Int(dr["YX_Prohp"]);
                YXProSHopclass = Int(dr["YX_shopclassid"]);
                YXsj = Int(dr["YX_zt"]);
                YXProyfdyf = Int(dr["YX_Proyfdyf"]);
                YXPropy = Dbl(dr["YX_Propy"]);
                YXProkd = Dbl(dr["YX_Prokd"]);
                YXProgmcount = Int(dr["YX_Progmcount"]);
                YXProjjpd = Dbl(dr["YX_Projjpd"]);
                YXProjyfs = Int(dr["yx_jyfs"]);
                YXProgmfs = Int(dr["YX_Progmfs"]);
                comitys = dr["YX_Comity"].ToString();
                yx_num = Int(dr["YX_num"]);
                // The add time is kept as text from ToString, so it uses the current culture's
                // format. Getprosj parses it back with Convert.ToDateTime under the same culture.
                addsj = dr["YX_Addtime"].ToString();
                zdname1 = dr["zdname1"].ToString(); zdname2 = dr["zdname2"].ToString(); zdname3 = dr["zdname3"].ToString();
                zdname4 = dr["zdname4"].ToString(); zdname5 = dr["zdname5"].ToString(); zdname6 = dr["zdname6"].ToString();
                zdname7 = dr["zdname7"].ToString(); zdname8 = dr["zdname8"].ToString(); zdname9 = dr["zdname9"].ToString();
                zdname10 = dr["zdname10"].ToString();
                zdvalue1 = dr["zdvalue1"].ToString(); zdvalue2 = dr["zdvalue2"].ToString(); zdvalue3 = dr["zdvalue3"].ToString();
                zdvalue4 = dr["zdvalue4"].ToString(); zdvalue5 = dr["zdvalue5"].ToString(); zdvalue6 = dr["zdvalue6"].ToString();
                zdvalue7 = dr["zdvalue7"].ToString(); zdvalue8 = dr["zdvalue8"].ToString(); zdvalue9 = dr["zdvalue9"].ToString();
                zdvalue10 = dr["zdvalue10"].ToString();
            }
            finally
            {
                dr.Close();
            }
        }

        /// <summary>null 时为空串</summary>
        private static string Txt(string v)
        {
            return v ?? "";
        }

        private static int Int(object o)
        {
            // Int and Dbl let SelectPro read NULL numeric columns without the InvalidCastException
            // that Convert would throw on DBNull.
            return o == DBNull.Value ? 0 : Convert.ToInt32(o);
        }

        private static double Dbl(object o)
        {
            return o == DBNull.Value ? 0 : Convert.ToDouble(o);
        }

        /// <summary>距结束还有多少秒：结束时间为添加时间 YX_sj 加有效期 YX_Proyxq 天，已结束时为负数；有效期为 0（后台添加的本店商品）时不结束</summary>
        public int Getprosj(string YX_sj, int YX_Proyxq)
        {
            // int.MaxValue stands for "never ends", so any check for remaining time greater than 0
            // treats the item as still running.
            if (YX_Proyxq == 0) return int.MaxValue;
            // Example: an item added 10 days ago with validity 7 ends 3 days before now, giving
            // about -259200 seconds. The cast drops the fractional part of TotalSeconds.
            return (int)Convert.ToDateTime(YX_sj).AddDays(YX_Proyxq).Subtract(DateTime.Now).TotalSeconds;
        }

        /// <summary>更新定时时间：有效期已过的拍卖商品（YX_Progmfs=1）记为拍卖结束（YX_paimaizt=1）</summary>
        public void updatepaipai()
        {
            // In SQL Server datetime arithmetic, getdate()-YX_Addtime is the elapsed time, and the
            // integer YX_Proyxq compares as that many days. So an auction added 8.5 days ago with
            // validity 8 is flagged. Rows already at 1 and fixed-price items (YX_Progmfs 0) are
            // not touched.
            YX_ExecSql("update YX_Product set YX_paimaizt=1 where YX_Progmfs=1 and YX_paimaizt=0 and getdate()-YX_Addtime>YX_Proyxq");
        }
    }
}
