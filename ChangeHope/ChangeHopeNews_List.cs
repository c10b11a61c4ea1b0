using System;
using System.Data.SqlClient;

namespace ChangeHope
{
    /// <summary>
    /// 新闻分类树（表 YX_NewsClass）。YX_OrderID 为整棵树先序排列的全局序号（子分类紧跟在父分类之后），
    /// YX_RootID 为所属一级分类的 YX_ID，YX_ParentPath 为 "0,祖先,...,父"，YX_DePath 为层次（一级为 0），
    /// YX_Child 为直接子分类数，YX_PrevID/YX_NextID 链接同级的上一个/下一个分类（没有时为 0）。
    /// </summary>
    public class ChangeHopeNews_List
    {
        /// <summary>在 parentId 下（0 为一级分类）添加分类，排在同级最后</summary>
        public void Add_NewsClass(int parentId, string className, string keysWord, string classTxt, int pageType)
        {
            YX_sql db = new YX_sql();
            db.Open();
            try
            {
                int rootId = 0, depth = 0, orderId;
                string path = "0";
                if (parentId == 0)
                {
                    orderId = Int(db, "select max(YX_OrderID) from YX_NewsClass", 0, 0) + 1;
                }
                else
                {
                    int parentOrder = 0;
                    SqlDataReader dr = db.Re_dr(parentId.ToString(), "YX_NewsClass");
                    if (dr.Read())
                    {
                        rootId = Convert.ToInt32(dr["YX_RootID"]);
                        depth = Convert.ToInt32(dr["YX_DePath"]) + 1;
                        path = dr["YX_ParentPath"] + "," + parentId;
                        parentOrder = Convert.ToInt32(dr["YX_OrderID"]);
                    }
                    dr.Close();
                    // 排在父分类整棵子树之后，其后的分类顺延一位
                    orderId = parentOrder + Int(db, "select count(*) from YX_NewsClass where YX_ParentPath=@a or YX_ParentPath like @b", path, path + ",%") + 1;
                    Int(db, "update YX_NewsClass set YX_OrderID=YX_OrderID+1 where YX_OrderID>=@a", orderId, 0);
                }
                int prevId = Int(db, "select top 1 YX_ID from YX_NewsClass where YX_ParentID=@a order by YX_OrderID desc", parentId, 0);

                SqlCommand cmd = new SqlCommand("insert into YX_NewsClass (YX_ClassName,YX_KeysWord,YX_ClassTxt,YX_PageType,YX_ParentID,YX_RootID,YX_OrderID,YX_DePath,YX_ParentPath,YX_Child,YX_PrevID,YX_NextID) values (@name,@keys,@txt,@type,@parent,@root,@order,@depth,@path,0,@prev,0); select scope_identity()", db.con);
                cmd.Parameters.AddWithValue("@name", (object)className ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@keys", (object)keysWord ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@txt", (object)classTxt ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@type", pageType);
                cmd.Parameters.AddWithValue("@parent", parentId);
                cmd.Parameters.AddWithValue("@root", rootId);
                cmd.Parameters.AddWithValue("@order", orderId);
                cmd.Parameters.AddWithValue("@depth", depth);
                cmd.Parameters.AddWithValue("@path", path);
                cmd.Parameters.AddWithValue("@prev", prevId);
                int id = Convert.ToInt32(cmd.ExecuteScalar());

                if (parentId == 0)
                    Int(db, "update YX_NewsClass set YX_RootID=@a where YX_ID=@a", id, 0);
                else
                    Int(db, "update YX_NewsClass set YX_Child=YX_Child+1 where YX_ID=@a", parentId, 0);
                if (prevId != 0)
                    Int(db, "update YX_NewsClass set YX_NextID=@a where YX_ID=@b", id, prevId);
            }
            finally
            {
                db.Close();
            }
        }

        /// <summary>执行带参数 @a、@b 的语句，返回第一行第一列的整数（无值为 0）</summary>
        private static int Int(YX_sql db, string sql, object a, object b)
        {
            SqlCommand cmd = new SqlCommand(sql, db.con);
            cmd.Parameters.AddWithValue("@a", a);
            cmd.Parameters.AddWithValue("@b", b);
            object o = cmd.ExecuteScalar();
            return o == null || o == DBNull.Value ? 0 : Convert.ToInt32(o);
        }
    }
}
