/*
 * Keeps the shopping cart as a DataTable in session and renders it. Update creates the
 * seven-column table on first use and applies the request: quantity edits on a POST, otherwise add
 * or delete from the query string. It then recomputes every line total and stores the table back,
 * or stores null when no rows remain. Rows reads the same session table to build rows whose num_
 * inputs and delete links feed the next Update call. Options builds radio buttons from any query's
 * first two columns.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;

namespace ChangeHope
{
    /// <summary>
    /// 购物车：Session["myCartTable"] 中的表，列为订单页 OrderOk 所读的 YX_ProID、YX_ProName、YX_Price、ZK、
    /// YX_ShopPrice、YX_OrderProNum、TotalPrice。表要有名称（OrderOk 拒绝 ToString() 为空的购物车），空车从 Session 移除。
    /// </summary>
    public class ShopCart
    {
        /// <summary>
        /// 购物车页（temp.aspx）：回发时按 num_商品编号 改数量；否则 Action=add&amp;YX_ProID=n 放入一件商品 n
        /// （已有时加一件），Action=del 移除；ZK 为 1（商城没有折扣数据）
        /// </summary>
        public static void Update()
        {
            HttpRequest Request = HttpContext.Current.Request;
            HttpSessionState Session = HttpContext.Current.Session;
            DataTable cart = (DataTable)Session["myCartTable"];
            if (cart == null)
            {
                cart = new DataTable("myCartTable");
                cart.Columns.Add("YX_ProID", typeof(int));
                cart.Columns.Add("YX_ProName", typeof(string));
                cart.Columns.Add("YX_Price", typeof(double));
                cart.Columns.Add("ZK", typeof(double));
                cart.Columns.Add("YX_ShopPrice", typeof(double));
                cart.Columns.Add("YX_OrderProNum", typeof(int));
                cart.Columns.Add("TotalPrice", typeof(double));
            }
            // A missing or non-numeric YX_ProID becomes 0, so the Select below finds a row only if
            // product 0 is in the cart.
            int proID = ChangeHope_fc.Checknumber(Request.QueryString["YX_ProID"]);
            // The lookup runs before the branches so that add can tell an existing line from a new
            // product, and del knows which row to remove.
            DataRow[] rows = cart.Select("YX_ProID=" + proID);
            // A POST ignores Action entirely. Each cart line reads its own num_ field, keyed by
            // its product id.
            if (Request.HttpMethod == "POST")
            {
                foreach (DataRow dr in cart.Rows)
                {
                    int num = ChangeHope_fc.Checknumber(Request.Form["num_" + dr["YX_ProID"]]);
                    // A quantity of 0, or one that is missing or non-numeric, leaves the line
                    // unchanged, so a line cannot be removed by entering 0.
                    if (num > 0)
                        dr["YX_OrderProNum"] = num;
                }
            }
            else if (Request.QueryString["Action"] == "add" && rows.Length > 0)
            {
                rows[0]["YX_OrderProNum"] = Convert.ToInt32(rows[0]["YX_OrderProNum"]) + 1;
            }
            else if (Request.QueryString["Action"] == "add")
            {
                // The product is queried only when it is not already in the cart. An id with no
                // product row adds nothing.
                DataTable pro = new ChangHope_DB().Db_ds("select YX_ProductName,YX_ProPrice from YX_Product where YX_ID=" + proID, "pro").Tables[0];
                if (pro.Rows.Count > 0)
                {
                    double price = Convert.ToDouble(pro.Rows[0]["YX_ProPrice"]);
                    // Values follow column order. Both the list price and the shop price take the
                    // product price, ZK is 1 and the quantity is 1. TotalPrice stays 0 until the
                    // loop below recomputes it.
                    cart.Rows.Add(proID, pro.Rows[0]["YX_ProductName"].ToString(), price, 1, price, 1, 0);
                }
            }
            else if (Request.QueryString["Action"] == "del" && rows.Length > 0)
            {
                cart.Rows.Remove(rows[0]);
            }
            // Totals are recomputed for every row on every call. For example, a shop price of 12.5
            // with quantity 3 gives 37.5.
            foreach (DataRow dr in cart.Rows)
                dr["TotalPrice"] = Convert.ToDouble(dr["YX_ShopPrice"]) * Convert.ToInt32(dr["YX_OrderProNum"]);
            // An emptied cart is removed from session instead of being kept as a table with no
            // rows, so a null check in Rows covers the empty case.
            Session["myCartTable"] = cart.Rows.Count > 0 ? cart : null;
        }

        /// <summary>购物车的各行：数量可改（num_商品编号），可删除</summary>
        public static string Rows()
        {
            DataTable cart = (DataTable)HttpContext.Current.Session["myCartTable"];
            if (cart == null)
                return "<tr><td colspan=\"8\">购物车是空的</td></tr>";
            StringBuilder sb = new StringBuilder();
            foreach (DataRow dr in cart.Rows)
            {
                // The num_ input names match the field names Update reads on a POST, and the
                // delete link sends Action=del back to temp.aspx.
                sb.Append("<tr><td>" + dr["YX_ProID"] + "</td><td>" + HttpUtility.HtmlEncode(dr["YX_ProName"].ToString()) + "</td><td>" + dr["YX_Price"] + "</td><td>" + dr["ZK"] + "</td><td>" + dr["YX_ShopPrice"]
                    + "</td><td><input type=\"text\" name=\"num_" + dr["YX_ProID"] + "\" value=\"" + dr["YX_OrderProNum"] + "\" size=\"4\"></td><td>" + dr["TotalPrice"]
                    + "</td><td><a href=\"temp.aspx?Action=del&amp;YX_ProID=" + dr["YX_ProID"] + "\">删除</a></td></tr>");
            }
            return sb.ToString();
        }

        /// <summary>单选项 name：sql 的第一列为值，第二列为文字</summary>
        public static string Options(string name, string sql)
        {
            StringBuilder sb = new StringBuilder();
            // Value and label are taken by column position 0 and 1, whatever the columns are
            // named.
            foreach (DataRow dr in new ChangHope_DB().Db_ds(sql, "options").Tables[0].Rows)
                sb.Append("<label><input type=\"radio\" name=\"" + name + "\" value=\"" + HttpUtility.HtmlEncode(dr[0].ToString()) + "\">" + HttpUtility.HtmlEncode(dr[1].ToString()) + "</label> ");
            return sb.ToString();
        }
    }
}
