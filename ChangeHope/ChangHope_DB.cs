using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace ChangeHope
{
    /// <summary>常用数据操作</summary>
    public class ChangHope_DB : YX_sql
    {
        /// <summary>填充数据集，表名为 table</summary>
        public DataSet Db_ds(string sql, string table)
        {
            DataSet ds = new DataSet();
            new SqlDataAdapter(sql, con).Fill(ds, table);
            return ds;
        }

        /// <summary>按主键 YX_ID 删除</summary>
        public void YX_Del(string table, object id)
        {
            YX_ExecSql("delete from " + table + " where YX_ID=" + Convert.ToInt32(id));
        }

        /// <summary>返回第一行第一列的文本，无值时为空串</summary>
        public static string Retint(string sql)
        {
            object o = new YX_sql().YX_GetObj(sql);
            return o == null ? "" : o.ToString();
        }

        /// <summary>网站地址</summary>
        public string System_Http()
        {
            return Retint("select YX_WebUrl from YX_WebInfo");
        }

        /// <summary>把网站名称和地址放入 Application</summary>
        public void System_Title()
        {
            HttpContext.Current.Application["YX_Title"] = Retint("select YX_WebName from YX_WebInfo");
            HttpContext.Current.Application["http"] = System_Http();
        }
    }
}
