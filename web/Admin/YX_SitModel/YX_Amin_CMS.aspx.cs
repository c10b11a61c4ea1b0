/*
 * Lists the custom labels of channel ChannelID and adds or edits one through a single form.
 * YX_FS=Del deletes label YX_MID and redirects before anything is bound. Otherwise the grid is
 * rebound on every request. On first load with a nonzero YX_MID, the form is filled from that
 * label and the button is relabelled. Button1_Click updates when YX_MID is nonzero and inserts
 * otherwise, so the query string alone decides between add and edit.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using ChangeHope;

/// <summary>
/// 频道 ChannelID 的自定义标签（YX_Label，模板里的 {$标签名$}）：列表与添加；YX_MID 为修改的标签，YX_FS=Del 删除它
/// </summary>
public partial class Admin_YX_SitModel_YX_Amin_CMS : System.Web.UI.Page
{
    /// <summary>
    /// Both ids are read through Checknumber when the page object is created and stay fixed for the
    /// whole request.
    /// </summary>
    protected int ChannelID = ChangeHope_fc.Checknumber(HttpContext.Current.Request.QueryString["ChannelID"]);
    int YX_MID = ChangeHope_fc.Checknumber(HttpContext.Current.Request.QueryString["YX_MID"]);

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Page.Title = Application["http"].ToString();
        ChangHope_DB DB = new ChangHope_DB();
        // The delete runs on any request carrying YX_FS=Del, a plain link included.
        // Response.Redirect ends the response, so nothing below runs.
        if (Request.QueryString["YX_FS"] == "Del")
        {
            DB.YX_ExecSql("delete from YX_Label where YX_ID=@id", new SqlParameter("@id", YX_MID));
            Response.Redirect("YX_Amin_CMS.aspx?YX_FS=Admin&ChannelID=" + ChannelID);
            return;
        }
        dg1.DataSource = DB.Db_ds("select YX_ID,YX_LabelName from YX_Label where YX_ChannelID=@channel order by YX_ID", "YX_Label", new SqlParameter("@channel", ChannelID)).Tables[0].DefaultView;
        dg1.DataBind();
        // Filling happens only on first load, so a postback keeps the text the user edited instead
        // of reloading the stored values.
        if (YX_MID != 0 && !IsPostBack)
        {
            DataTable dt = DB.Db_ds("select * from YX_Label where YX_ID=@id", "YX_Label", new SqlParameter("@id", YX_MID)).Tables[0];
            if (dt.Rows.Count == 0)
            {
                ChangeHope_fc.Show_Msg("参数错误！");
                return;
            }
            YX_LabelName.Text = dt.Rows[0]["YX_LabelName"].ToString();
            YX_LabelContent.Value = dt.Rows[0]["YX_LabelContent"].ToString();
            Button1.Text = "修改";
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // The same four parameters are passed to whichever statement runs; each statement names
        // only the ones it needs.
        SqlParameter[] ps = { new SqlParameter("@name", YX_LabelName.Text), new SqlParameter("@content", YX_LabelContent.Value), new SqlParameter("@id", YX_MID), new SqlParameter("@channel", ChannelID) };
        if (YX_MID != 0)
            new YX_sql().YX_ExecSql("update YX_Label set YX_LabelName=@name,YX_LabelContent=@content where YX_ID=@id", ps);
        else
            new YX_sql().YX_ExecSql("insert into YX_Label (YX_ChannelID,YX_LabelName,YX_LabelContent) values (@channel,@name,@content)", ps);
        ChangeHope_fc.Show_Msg("操作成功！", "YX_Amin_CMS.aspx?YX_FS=Admin&ChannelID=" + ChannelID);
    }
}
