// Stand-in for Standny.WebControls (outside code): Pager.Paging, the paged query that the shop's member pages
// bind to a DataGrid together with a WebPager. Runs on the site's connection string "ConnectionString".
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

namespace Standny.WebControls
{
    /// <summary>分页查询</summary>
    public class Pager
    {
        /// <summary>
        /// 按页查询表或视图 table 中满足条件 where（空串为全部）的记录，字段 fields（空串为全部），按 orderfield 排序
        /// （order 为 1 升序，否则降序），取第 pageIndex 页（从 1 起，每页 pageSize 条），绑定到 grid；
        /// 前面各页的记录按唯一键 keyfield 排除（not in）。记录总数与当前页写入 pager。
        /// </summary>
        public static void Paging(DataGrid grid, WebPager pager, string table, string orderfield, int order, string keyfield,
            string where, int pageSize, int pageIndex, string fields)
        {
            string cond = string.IsNullOrEmpty(where) ? "" : " where " + where;
            string sort = " order by " + orderfield + (order == 1 ? " asc" : " desc");
            string cols = string.IsNullOrEmpty(fields) ? "*" : fields;
            using (SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString))
            {
                con.Open();
                int count = Convert.ToInt32(new SqlCommand("select count(*) from " + table + cond, con).ExecuteScalar());
                int pages = Math.Max(1, (count + pageSize - 1) / pageSize);
                pageIndex = Math.Min(Math.Max(pageIndex, 1), pages);
                string sql = "select top " + pageSize + " " + cols + " from " + table;
                if (pageIndex == 1)
                    sql += cond + sort;
                else
                    sql += " where " + (cond == "" ? "" : "(" + where + ") and ") + keyfield + " not in (select top "
                        + (pageIndex - 1) * pageSize + " " + keyfield + " from " + table + cond + sort + ")" + sort;
                DataSet ds = new DataSet();
                new SqlDataAdapter(sql, con).Fill(ds, table);
                pager.PageSize = pageSize;
                pager.RecordCount = count;
                pager.CurrentPageIndex = pageIndex;
                grid.DataSource = ds.Tables[0].DefaultView;
                grid.DataBind();
            }
        }
    }
}
