/*
 * Toggles an administrator account's YX_Stat from query-string values: 0 becomes 1, and any other
 * value becomes 0. It then transfers to YX_SystemMaster.aspx. The ID 1 is refused with an alert,
 * and Response.End stops the request before any database work. The update itself goes through a
 * ChangHope_DB instance, while Exsql is opened and closed around it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using ChangeHope;

public partial class Admin_YX_Setstat : System.Web.UI.Page
{
    ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Application["http"] must be set; if it is not, ToString throws NullReferenceException.
        this.Page.Title = Application["http"].ToString();
        string exsql = null;
        string YX_MID = Request.QueryString["YX_MID"];
        // Convert.ToInt16 returns 0 for a null string, so a missing YX_MID passes this check.
        if (System.Convert.ToInt16(YX_MID) == 1)
        {
            Response.Write("<script>alert('超级管理员不能冻结');history.back()</script>");
            Response.End();
        }
        string Satstr = Request.QueryString["YX_Stat"];
        ChangeHope_fc.RteNum(Satstr);		//新增语句
        ChangeHope_fc.RteNum(YX_MID);		//新增语句
        Exsql.Open();
        if (System.Convert.ToInt16(Satstr) == 0)
        {
            exsql = "update YX_Manage set YX_Stat=1 where YX_ID=" + System.Convert.ToInt16(YX_MID) + "";
        }
        else
        {
            exsql = "update YX_Manage set YX_Stat=0 where YX_ID=" + System.Convert.ToInt16(YX_MID) + "";
        }
        ChangHope_DB Exec = new ChangHope_DB();
        // Server.Transfer ends the request by raising ThreadAbortException. The catch sees it, the
        // runtime rethrows it, and finally still closes Exsql.
        try
        {
            Exec.YX_ExecSql(exsql);
            Server.Transfer("YX_SystemMaster.aspx", false);
        }
        catch (Exception ex)
        {
            ex.Message.ToString();
        }
        finally
        {
            Exsql.Close();
        }
    }
}
