using System;
using System.Data;
using System.Data.SqlClient;

namespace ChangeHope
{
    /// <summary>
    /// 商品：各属性对应 YX_Product 表的一列（见各属性说明）。
    /// SelectPro 按编号把一件商品读入属性。
    /// </summary>
    public class ChangHope_Product : YX_sql
    {
        #region 属性
        /// <summary>商品名称 YX_ProductName</summary>
        public string YXProductName { get; set; }
        /// <summary>所属分类 YX_Class</summary>
        public int YXClass { get; set; }
        /// <summary>商品编码 YX_BMa</summary>
        public string YBMa { get; set; }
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
        /// <summary>所属品牌编号 YX_PinPai</summary>
        public string YXPinPai { get; set; }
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
        /// <summary>状态 YX_zt（0 出售中，1 在仓库中）</summary>
        public int YXsj { get; set; }
        /// <summary>运费方式 YX_Proyfdyf（1 卖家承担运费）</summary>
        public int YXProyfdyf { get; set; }
        /// <summary>平邮运费 YX_Propy</summary>
        public double YXPropy { get; set; }
        /// <summary>快递运费 YX_Prokd</summary>
        public double YXProkd { get; set; }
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
        #endregion

        /// <summary>按编号把一件商品读入各属性；没有该商品时属性不变</summary>
        public void SelectPro(int YX_ID)
        {
            Open();
            SqlDataReader dr = Re_dr(YX_ID, "YX_Product");
            try
            {
                if (!dr.Read())
                    return;
                YXProductName = dr["YX_ProductName"].ToString();
                YXClass = Int(dr["YX_Class"]);
                YBMa = dr["YX_BMa"].ToString();
                YXSpic = dr["YX_Spic"].ToString();
                YXBpic = dr["YX_Bpic"].ToString();
                YXProCon = dr["YX_ProCon"].ToString();
                YXProXXCon = dr["YX_ProXXCon"].ToString();
                YXProWeight = Int(dr["YX_ProWeight"]);
                YXProDw = dr["YX_ProDw"].ToString();
                YXKcNum = Int(dr["YX_KcNum"]);
                YXXSNum = Int(dr["YX_XSNum"]);
                YXViewNum = Int(dr["YX_ViewNum"]);
                YXProPrice = Dbl(dr["YX_ProPrice"]);
                YXProDZ = dr["YX_ProDZ"].ToString();
                YXPinPai = dr["YX_PinPai"].ToString();
                YXUserid = Int(dr["YX_UserId"]);
                YXProsxid = dr["YX_Prosxid"].ToString();
                YXproskin = Int(dr["YX_proskin"]);
                YXProyxq = Int(dr["YX_Proyxq"]);
                YXProsf = Int(dr["YX_Prosf"]);
                YXProcs = Int(dr["YX_Procs"]);
                YXProyb = Int(dr["YX_Proyb"]);
                YXProbx = Int(dr["YX_Probx"]);
                YXProhp = Int(dr["YX_Prohp"]);
                YXsj = Int(dr["YX_zt"]);
                YXProyfdyf = Int(dr["YX_Proyfdyf"]);
                YXPropy = Dbl(dr["YX_Propy"]);
                YXProkd = Dbl(dr["YX_Prokd"]);
                YXProjjpd = Dbl(dr["YX_Projjpd"]);
                YXProjyfs = Int(dr["yx_jyfs"]);
                YXProgmfs = Int(dr["YX_Progmfs"]);
                comitys = dr["YX_Comity"].ToString();
                yx_num = Int(dr["YX_num"]);
                addsj = dr["YX_Addtime"].ToString();
            }
            finally
            {
                dr.Close();
            }
        }

        private static int Int(object o)
        {
            return o == DBNull.Value ? 0 : Convert.ToInt32(o);
        }

        private static double Dbl(object o)
        {
            return o == DBNull.Value ? 0 : Convert.ToDouble(o);
        }

        /// <summary>距结束还有多少秒：结束时间为添加时间 YX_sj 加有效期 YX_Proyxq 天，已结束时为负数</summary>
        public int Getprosj(string YX_sj, int YX_Proyxq)
        {
            return (int)Convert.ToDateTime(YX_sj).AddDays(YX_Proyxq).Subtract(DateTime.Now).TotalSeconds;
        }

        /// <summary>更新定时时间：有效期已过的拍卖商品（YX_Progmfs=1）记为拍卖结束（YX_paimaizt=1）</summary>
        public void updatepaipai()
        {
            YX_ExecSql("update YX_Product set YX_paimaizt=1 where YX_Progmfs=1 and YX_paimaizt=0 and getdate()-YX_Addtime>YX_Proyxq");
        }
    }
}
