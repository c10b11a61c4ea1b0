/*
 * Adds a news category by building an insert for its own columns, storing null strings as NULL. It
 * hands the insert to ChangHope_List.AddNode, which places the category in the YX_NewsClass tree
 * and fills the tree columns.
 */
using System;
using System.Data.SqlClient;

namespace ChangeHope
{
    /// <summary>新闻分类树（表 YX_NewsClass），与商品分类同样的树（见 ChangHope_List）</summary>
    public class ChangeHopeNews_List
    {
        /// <summary>在 parentId 下（0 为一级分类）添加分类，排在同级最后</summary>
        public void Add_NewsClass(int parentId, string className, string keysWord, string classTxt, int pageType)
        {
            // The command has no connection yet; AddNode attaches its own connection before
            // running it.
            SqlCommand cmd = new SqlCommand("insert into YX_NewsClass (YX_ClassName,YX_KeysWord,YX_ClassTxt,YX_PageType) values (@name,@keys,@txt,@type)");
            cmd.Parameters.AddWithValue("@name", (object)className ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@keys", (object)keysWord ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@txt", (object)classTxt ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@type", pageType);
            ChangHope_List.AddNode("YX_NewsClass", parentId, cmd);
        }
    }
}
