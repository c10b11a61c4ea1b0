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
            YX_sql db = new YX_sql();
            SqlCommand cmd = new SqlCommand("select " + column + " from " + table + " where " + keyColumn + "=@value", db.con);
            cmd.Parameters.AddWithValue("@value", (object)value ?? DBNull.Value);
            db.Open();
            try
            {
                return cmd.ExecuteScalar();
            }
            finally
            {
                db.Close();
            }
        }
    }
}
