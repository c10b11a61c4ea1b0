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
            object n = new YX_sql().YX_GetObj("select count(*) from YX_UserInfo where YX_UserID=@userid and YX_Authentication=@zt",
                new SqlParameter("@userid", (object)userid), new SqlParameter("@zt", (object)zt));
            return Convert.ToInt32(n) > 0 ? 0 : 1;
        }
    }
}
