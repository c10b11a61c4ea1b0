/*
 * Lists administrators from YX_Manage and adds new ones. The grid binds only on first load.
 * Ret_Stat and Ret_Link turn a row's status into text and into a freeze or unfreeze link.
 * Button1_Click copies the permission value of the lowest-id administrator, then inserts the new
 * account with status 0, count 0 and an MD5-hashed password.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using ChangeHope;

/// <summary>
/// 管理员（YX_Manage）：列出管理员（名称、状态、登录次数、最后登录），各有冻结或解冻链接（YX_Setstat.aspx，
/// YX_Stat=0 冻结，1 解冻，完成后转回本页）；下方添加管理员，密码按 index.aspx 核对的方式存为 MD5，权限取第一个管理员的。
/// </summary>
public partial class Admin_YX_SystemMaster : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.Page.Title = Application["http"].ToString();
            ChangHope_DB db = new ChangHope_DB();
            dg1.DataSource = db.Db_ds("select * from YX_Manage order by YX_ID", "YX_Manage");
            dg1.DataBind();
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        YX_sql Exsql = new YX_sql();
        // This value is read before the insert, so the lowest YX_ID belongs to an existing
        // account. If YX_GetObj returns null, an empty string is stored below instead.
        object diction = Exsql.YX_GetObj("select YX_Diction from YX_Manage where YX_ID=(select min(YX_ID) from YX_Manage)");
        // The password goes through the same newstr call as the name before it is hashed. New
        // accounts start at YX_Stat 0, which Ret_Stat shows as normal.
        Exsql.YX_ExecSql("insert into YX_Manage (YX_AdminUser,YX_Pwd,YX_Stat,YX_Diction,YX_Num) values (@name,@pwd,0,@diction,0)",
            new SqlParameter("@name", ChangeHope_fc.newstr(YX_AdminUser.Text)),
            new SqlParameter("@pwd", FormsAuthentication.HashPasswordForStoringInConfigFile(ChangeHope_fc.newstr(YX_Pwd.Text), "md5")),
            new SqlParameter("@diction", diction ?? ""));
        ChangeHope_fc.Show_Msg("操作成功！", "YX_SystemMaster.aspx");
    }

    public string Ret_Stat(int stat)
    {
        // Only 0 counts as normal; any other value shows as frozen in red.
        if (stat == 0)
        {
            return "正常";
        }
        else
        {
            return "<span style='color:red'>冻结</span>";
        }
    }

    //YX_Setstat：YX_Stat=0 冻结，YX_Stat=1 解冻
    public string Ret_Link(int id, int stat)
    {
        // Status 0 links with YX_Stat=0 to freeze; every other status links with YX_Stat=1 to
        // unfreeze.
        if (stat == 0)
        {
            return "<a href='YX_Setstat.aspx?YX_MID=" + id + "&YX_Stat=0'>冻结</a>";
        }
        else
        {
            return "<a href='YX_Setstat.aspx?YX_MID=" + id + "&YX_Stat=1'>解冻</a>";
        }
    }
}
