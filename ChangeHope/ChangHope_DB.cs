/*
 * Provides shared data helpers built on YX_sql. They fill a DataSet, read one scalar as text, put
 * the site name and URL into Application state, check whether a member or a member's shop exists,
 * list the IDs of a category's descendants, and delete rows by a comma-separated ID list. Instance
 * methods use the inherited connection con, while each static method creates its own YX_sql.
 * YX_Del and Deleteproduct both go through DeleteIds, which binds every ID as a separate parameter
 * before passing the command to Exec.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace ChangeHope
{
    /// <summary>常用数据操作</summary>
    public class ChangHope_DB : YX_sql
    {
        /// <summary>填充数据集，表名为 table；ps 为语句的参数</summary>
        public DataSet Db_ds(string sql, string table, params SqlParameter[] ps)
        {
            DataSet ds = new DataSet();
            // Fill opens con if it is closed and closes it again afterwards, so this method needs
            // no Open or Close call of its own.
            SqlDataAdapter da = new SqlDataAdapter(sql, con);
            da.SelectCommand.Parameters.AddRange(ps);
            // The filled DataTable is named after table, so callers read it back as
            // ds.Tables[table].
            da.Fill(ds, table);
            return ds;
        }

        /// <summary>返回第一行第一列的文本，无值时为空串</summary>
        public static string Retint(string sql)
        {
            object o = new YX_sql().YX_GetObj(sql);
            // A null result becomes "". A DBNull value also ends up as "", because DBNull.ToString
            // returns the empty string.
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
            // Pages that read Application must use exactly the keys "YX_Title" and "http" set
            // here.
            HttpContext.Current.Application["YX_Title"] = Retint("select YX_WebName from YX_WebInfo");
            HttpContext.Current.Application["http"] = System_Http();
        }

        /// <summary>按主键 YX_ID 删除一行或多行，ids 为编号或以逗号分隔的编号</summary>
        public void YX_Del(string table, object ids)
        {
            // With an empty extra condition, DeleteIds adds no owner filter and never binds
            // @userid, so the 0 passed here is not used.
            DeleteIds("delete from " + table, ids, "", 0);
        }

        /// <summary>
        /// 分类的所有下属分类编号，以逗号分隔，用于 in (...)；没有子分类时为分类本身。
        /// 下属分类的 YX_ParentPath 为本分类的 YX_ParentPath 加 ",编号"，或以它加 "," 开头。
        /// </summary>
        public static string YX_ParentPath(int YX_ID, string table)
        {
            YX_sql Exsql = new YX_sql();
            Exsql.Open();
            try
            {
                string YX_Path = "";
                int YX_Child = 0;
                SqlDataReader sdr = Exsql.Re_dr("select YX_ParentPath,YX_Child from " + table + " where YX_ID=" + YX_ID);
                if (sdr.Read())
                {
                    // Example: category 5 with YX_ParentPath "0,2" gives "0,2,5". Its children
                    // store exactly that path, and deeper descendants have paths starting with
                    // "0,2,5,".
                    YX_Path = sdr["YX_ParentPath"].ToString() + "," + YX_ID;
                    YX_Child = Convert.ToInt32(sdr["YX_Child"]);
                }
                sdr.Close();
                // A leaf and an ID with no row both return here, because YX_Child keeps its
                // initial 0 when Read finds nothing.
                if (YX_Child == 0)
                    return YX_ID.ToString();
                SqlCommand cmd = new SqlCommand("select YX_ID from " + table + " where YX_ParentPath=@path or YX_ParentPath like @sub order by YX_OrderID", Exsql.con);
                cmd.Parameters.AddWithValue("@path", YX_Path);
                // The comma before % stops a sibling subtree with a path such as "0,2,50" from
                // matching "0,2,5".
                cmd.Parameters.AddWithValue("@sub", YX_Path + ",%");
                string YX_ClassList = "";
                SqlDataReader sdr2 = cmd.ExecuteReader();
                while (sdr2.Read())
                    YX_ClassList += (YX_ClassList == "" ? "" : ",") + sdr2["YX_ID"];
                sdr2.Close();
                // The list holds only descendants, not YX_ID itself, in tree order. It falls back
                // to YX_ID when YX_Child is nonzero but no row matched.
                return YX_ClassList == "" ? YX_ID.ToString() : YX_ClassList;
            }
            finally
            {
                // Both readers are closed before this point, and Close still runs if a query
                // throws.
                Exsql.Close();
            }
        }

        /// <summary>会员 YX_User 为 username 的会员存在时为 true</summary>
        public static bool RetBoolUser(string username)
        {
            return UserCount("select count(*) from YX_UserInfo where YX_User=@name", username) > 0;
        }

        /// <summary>会员 username 开有店铺（YX_Shop 中有店主为该会员的一行）时为 true</summary>
        public static bool RetBoolUserShop(string username)
        {
            return UserCount("select count(*) from YX_Shop where YX_ShopUserID in (select YX_UserID from YX_UserInfo where YX_User=@name)", username) > 0;
        }

        private static int UserCount(string sql, string name)
        {
            // count(*) always returns one row, so the conversion always gets a number. A null name
            // is bound as DBNull, which matches no row under a normal = comparison, so the count
            // is 0.
            return Convert.ToInt32(new YX_sql().YX_GetObj(sql, new SqlParameter("@name", (object)name ?? DBNull.Value)));
        }

        /// <summary>删除会员 userid 发布的商品，ids 为以逗号分隔的商品编号（不是该会员的商品不删）</summary>
        public void Deleteproduct(string ids, int userid)
        {
            // IDs in the list that belong to a different member match no row and are left in
            // place.
            DeleteIds("delete from YX_Product", ids, " and YX_UserId=@userid", userid);
        }

        /// <summary>执行 delete + " where YX_ID in (编号…)" + more；编号与 @userid 都作参数</summary>
        private void DeleteIds(string delete, object ids, string more, int userid)
        {
            SqlCommand cmd = new SqlCommand("", con);
            string list = "";
            foreach (string id in (ids ?? "").ToString().Split(','))
            {
                // Example: ids "3,7" gives "@id0" and then ",@id1", so the list is "@id0,@id1".
                // Each name is built from Parameters.Count before the next line adds that
                // parameter, so the names in the text and in the collection match.
                list += (list == "" ? "@id" : ",@id") + cmd.Parameters.Count;
                // An empty or non-numeric piece, such as the middle of "3,,7" or the single piece
                // from a null ids, makes Convert.ToInt32 throw FormatException before anything
                // runs.
                cmd.Parameters.AddWithValue("@id" + cmd.Parameters.Count, Convert.ToInt32(id));
            }
            cmd.CommandText = delete + " where YX_ID in (" + list + ")" + more;
            // @userid is bound only when more is given, because only that extra condition refers
            // to it.
            if (more != "")
                cmd.Parameters.AddWithValue("@userid", userid);
            Exec(cmd);
        }
    }
}
