using System;
using System.Data.SqlClient;

namespace ChangeHope
{
    /// <summary>会员资料</summary>
    public class ChangHope_ExcUser
    {
        /// <summary>表 table 中列 keyColumn 等于 value 的一行的列 column 的值；没有这一行时为 null</summary>
        public static object User_column(string table, string value, string column, string keyColumn)
        {
            return new YX_sql().YX_GetObj("select " + column + " from " + table + " where " + keyColumn + "=@value",
                new SqlParameter("@value", (object)value ?? DBNull.Value));
        }
    }
}
