/*
 * Inserts a node into a category tree stored as a flat table and keeps the tree columns described
 * on the class consistent. Add_ProducClass only builds the insert for a product category's own
 * columns and hands it to AddNode; ChangeHopeNews_List does the same for news categories. AddNode
 * reads the parent, finds the new node's place in the global preorder and shifts every later node
 * down by one. It then runs the insert, writes the new row's tree columns, and updates the
 * parent's child count and the previous sibling's next link. All of this runs on one connection
 * that is opened and closed within the call.
 */
using System;
using System.Data.SqlClient;

namespace ChangeHope
{
    /// <summary>
    /// 分类树的维护。一行分类的各列：
    /// YX_ParentID 父分类编号（一级分类为 0）；YX_ParentPath 祖先路径（一级分类为 "0"，其子分类为 "0,父编号"，依此类推）；
    /// YX_DePath 深度（一级分类为 0）；YX_RootID 所属一级分类的编号（一级分类为自身）；YX_Child 直接子分类数；
    /// YX_OrderID 整棵树按先序（父在前、子紧随其后）排列的全局序号，从 1 起连续；
    /// YX_PrevID / YX_NextID 同一父分类下的前一个、后一个分类（没有为 0）。
    /// 商品分类（YX_ProductClass）与新闻分类（YX_NewsClass）都是这样的树。
    /// </summary>
    public class ChangHope_List
    {
        /// <summary>
        /// 添加商品分类：YX_UID 为父分类编号（0 为一级分类），新分类排在同级分类的最后，
        /// 即父分类（一级分类时为整棵树）所有下属分类之后，其后的分类序号顺延一位。
        /// </summary>
        /// <param name="YX_UID">父分类编号，0 为一级分类</param>
        /// <param name="YX_Class">分类名称</param>
        /// <param name="Key_Word">关键字</param>
        /// <param name="YX_Grade">分类说明</param>
        /// <param name="Str_Cs">沿用其商品参数的分类编号</param>
        public void Add_ProducClass(int YX_UID, string YX_Class, string Key_Word, string YX_Grade, string Str_Cs)
        {
            // The command has no connection yet; AddNode attaches its own before executing it.
            // Null strings are stored as "" rather than NULL.
            SqlCommand cmd = new SqlCommand("insert into YX_ProductClass (YX_ClassName,YX_KeysWord,YX_ClassTxt,yx_paientcsid) values (@name,@key,@txt,@cs)");
            cmd.Parameters.AddWithValue("@name", (object)YX_Class ?? "");
            cmd.Parameters.AddWithValue("@key", (object)Key_Word ?? "");
            cmd.Parameters.AddWithValue("@txt", (object)YX_Grade ?? "");
            cmd.Parameters.AddWithValue("@cs", (object)Str_Cs ?? "");
            AddNode("YX_ProductClass", YX_UID, cmd);
        }

        /// <summary>
        /// 在树 table 中父分类 parentId（0 为一级分类，不存在时也作一级分类）下添加一个分类，排在同级最后：
        /// insert 写入该分类自己的列，树的各列随后按上述规则写入，其后分类的序号顺延一位，并与同级、父分类相连。
        /// </summary>
        internal static void AddNode(string table, int parentId, SqlCommand insert)
        {
            YX_sql Exsql = new YX_sql();
            Exsql.Open();
            try
            {
                string ParentPath = "0";
                int DePath = 0;
                int RootID = 0;
                int OrderID = 0;
                if (parentId != 0)
                {
                    SqlDataReader dr = Exsql.Re_dr(parentId, table);
                    // A parentId with no matching row is not an error: the node is added at the
                    // top level instead.
                    if (dr.Read())
                    {
                        // Example: parent 5 with path "0,2" and depth 1 gives the new node path
                        // "0,2,5", depth 2 and the parent's root.
                        ParentPath = dr["YX_ParentPath"].ToString() + "," + parentId;
                        DePath = Convert.ToInt32(dr["YX_DePath"]) + 1;
                        RootID = Convert.ToInt32(dr["YX_RootID"]);
                        OrderID = Convert.ToInt32(dr["YX_OrderID"]);
                    }
                    else
                    {
                        parentId = 0;
                    }
                    dr.Close();
                }
                SqlCommand cmd;
                if (parentId == 0)
                {
                    // A new top-level node goes after the whole tree, so its position is the
                    // largest order number plus one.
                    OrderID = Exsql.YX_Execint("select max(YX_OrderID) from " + table);
                }
                else
                {
                    // 父分类下属分类中最后的序号
                    cmd = new SqlCommand("select max(YX_OrderID) from " + table + " where YX_ParentPath=@path or YX_ParentPath like @sub", Exsql.con);
                    cmd.Parameters.AddWithValue("@path", ParentPath);
                    cmd.Parameters.AddWithValue("@sub", ParentPath + ",%");
                    // If the parent has no descendants yet, max returns NULL and OrderID keeps the
                    // parent's own number, so the new node directly follows the parent. Example:
                    // parent at 4 with descendants at 5 and 6 gives max 6, so the new node gets 7.
                    object last = cmd.ExecuteScalar();
                    if (last != null && last != DBNull.Value)
                        OrderID = Convert.ToInt32(last);
                }
                OrderID = OrderID + 1;

                // 同级的最后一个分类
                cmd = new SqlCommand("select top 1 YX_ID from " + table + " where YX_ParentID=@pid order by YX_OrderID desc", Exsql.con);
                cmd.Parameters.AddWithValue("@pid", parentId);
                object prev = cmd.ExecuteScalar();
                // No earlier sibling gives PrevID 0, which also means no YX_NextID link is updated
                // later.
                int PrevID = prev == null || prev == DBNull.Value ? 0 : Convert.ToInt32(prev);

                // Continuing the example, rows at 7 and above move up by one, which frees 7. This
                // must run before the insert so that the new row is not shifted along with them.
                cmd = new SqlCommand("update " + table + " set YX_OrderID=YX_OrderID+1 where YX_OrderID>=@order", Exsql.con);
                cmd.Parameters.AddWithValue("@order", OrderID);
                cmd.ExecuteNonQuery();

                insert.Connection = Exsql.con;
                insert.ExecuteNonQuery();
                // @@IDENTITY is read on the same connection right after the insert, because it
                // only reports identities created in this session.
                int YX_ID = Convert.ToInt32(new SqlCommand("select @@IDENTITY", Exsql.con).ExecuteScalar());

                cmd = new SqlCommand("update " + table + " set YX_ParentID=@pid,YX_ParentPath=@path,YX_DePath=@depath,YX_RootID=@root,YX_Child=0,YX_OrderID=@order,YX_PrevID=@prev,YX_NextID=0 where YX_ID=@id", Exsql.con);
                cmd.Parameters.AddWithValue("@pid", parentId);
                cmd.Parameters.AddWithValue("@path", ParentPath);
                cmd.Parameters.AddWithValue("@depath", DePath);
                // A top-level node is its own root; deeper nodes inherit the parent's root.
                cmd.Parameters.AddWithValue("@root", parentId == 0 ? YX_ID : RootID);
                cmd.Parameters.AddWithValue("@order", OrderID);
                cmd.Parameters.AddWithValue("@prev", PrevID);
                cmd.Parameters.AddWithValue("@id", YX_ID);
                cmd.ExecuteNonQuery();
                if (parentId != 0)
                    Exsql.YX_ExecSql("update " + table + " set YX_Child=YX_Child+1 where YX_ID=" + parentId);
                if (PrevID != 0)
                    Exsql.YX_ExecSql("update " + table + " set YX_NextID=" + YX_ID + " where YX_ID=" + PrevID);
            }
            finally
            {
                // Runs even if any step throws, though steps already executed stay in effect.
                Exsql.Close();
            }
        }
    }
}
