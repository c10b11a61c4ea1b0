/*
 * Builds the select list of one member's shop categories from YX_ShopClass, ordered by id, with a
 * leading option of value 0. The userid property must be set before ss is called, because it is
 * the only filter in the query.
 */
using System;
using System.Data.SqlClient;
using System.Web;

namespace ChangeHope
{
    /// <summary>会员发布商品时选择店铺内分类的下拉框（表单字段 sShopClassid），列出会员 userid 的店内分类 YX_ShopClass</summary>
    public class Shopclass : System.Web.UI.UserControl
    {
        /// <summary>店主（会员编号）</summary>
        public int userid { get; set; }

        /// <summary>下拉框的 HTML：第一项“不分类”（值 0）</summary>
        public string ss()
        {
            YX_sql db = new YX_sql();
            SqlCommand cmd = new SqlCommand("select YX_ID,YX_ClassName from YX_ShopClass where YX_UserID=@userid order by YX_ID", db.con);
            cmd.Parameters.AddWithValue("@userid", userid);
            db.Open();
            // The value-0 option is present even when the member has no categories.
            string s = "<select name=sShopClassid><option value=0>不分类</option>";
            try
            {
                SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                    s += "<option value=" + dr["YX_ID"] + ">" + HttpUtility.HtmlEncode(dr["YX_ClassName"].ToString()) + "</option>";
                dr.Close();
            }
            finally
            {
                db.Close();
            }
            return s + "</select>";
        }
    }
}
