using System;
using System.Data.SqlClient;

namespace ChangeHope
{
    /// <summary>会员店铺认证</summary>
    public class YX_Save
    {
        /// <summary>会员 userid 的认证状态 YX_Authentication（0 未认证，1 已认证，2 待认证）为 zt 时返回 0，否则返回 1</summary>
        public static int shopkd(int userid, int zt)
        {
            YX_sql db = new YX_sql();
            SqlCommand cmd = new SqlCommand("select count(*) from YX_UserInfo where YX_UserID=@userid and YX_Authentication=@zt", db.con);
            cmd.Parameters.AddWithValue("@userid", userid);
            cmd.Parameters.AddWithValue("@zt", zt);
            db.Open();
            try
            {
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0 ? 0 : 1;
            }
            finally
            {
                db.Close();
            }
        }
    }
}
