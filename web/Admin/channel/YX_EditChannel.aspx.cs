/*
 * Edits the name and directory of one YX_Channel row, whose id YX_ID is read from the query string
 * when the page is created. The fields are filled from the row only on first load, so the posted
 * edits reach Button1_Click, which updates that row and reloads the page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using ChangeHope;

/// <summary>频道 YX_ID（YX_Channel）的名称与目录</summary>
public partial class Admin_channel_YX_EditChannel : System.Web.UI.Page
{
    /// <summary>
    /// An id with no matching row leads to the error message in Page_Load.
    /// </summary>
    int YX_ID = ChangeHope_fc.Checknumber(HttpContext.Current.Request.QueryString["YX_ID"]);

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Page.Title = Application["http"].ToString();
        if (!IsPostBack)
        {
            DataTable dt = new ChangHope_DB().Db_ds("select * from YX_Channel where YX_ID=@id", "YX_Channel", new SqlParameter("@id", YX_ID)).Tables[0];
            if (dt.Rows.Count == 0)
            {
                ChangeHope_fc.Show_Msg("参数错误！");
                return;
            }
            YX_ChannelName.Text = dt.Rows[0]["YX_ChannelName"].ToString();
            YX_ChannelDir.Text = dt.Rows[0]["YX_ChannelDir"].ToString();
        }
    }

    /// <summary>
    /// The update targets the row by YX_ID; if no row has that id, nothing changes.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        new YX_sql().YX_ExecSql("update YX_Channel set YX_ChannelName=@name,YX_ChannelDir=@dir where YX_ID=@id",
            new SqlParameter("@name", YX_ChannelName.Text), new SqlParameter("@dir", YX_ChannelDir.Text), new SqlParameter("@id", YX_ID));
        ChangeHope_fc.Show_Msg("操作成功！", "YX_EditChannel.aspx?YX_ID=" + YX_ID);
    }
}
