/*
 * Manages site templates: lists YX_Template rows, adds a template, and switches the template the
 * site uses. YX_FS=Use writes YX_MID into YX_WebInfo.YX_TempID and stops. Otherwise TempID is
 * loaded before the grid binds, so that Ret_Use can mark the active row while the grid renders.
 * Adding a template also copies the active template's YX_SitModel pages to the new one.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using ChangeHope;

/// <summary>模板（YX_Template：名称、皮肤目录）：列表、添加（复制当前模板的页面），YX_FS=Use 把模板 YX_MID 设为网站所用的模板（YX_WebInfo.YX_TempID）</summary>
public partial class Admin_YX_SitModel_YX_Module : System.Web.UI.Page
{
    protected int ChannelID = ChangeHope_fc.Checknumber(HttpContext.Current.Request.QueryString["ChannelID"]);
    /// <summary>
    /// This is set in Page_Load before DataBind because Ret_Use compares each row against it during
    /// binding.
    /// </summary>
    protected int TempID;

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Page.Title = Application["http"].ToString();
        if (Request.QueryString["YX_FS"] == "Use")
        {
            // The update has no WHERE clause, so it sets YX_TempID on every YX_WebInfo row.
            new YX_sql().YX_ExecSql("update YX_WebInfo set YX_TempID=@id", new SqlParameter("@id", ChangeHope_fc.Checknumber(Request.QueryString["YX_MID"])));
            ChangeHope_fc.Show_Msg("操作成功！", "YX_Module.aspx?ChannelID=" + ChannelID);
            return;
        }
        TempID = new ChangeHope_CMS().TemplateID();
        dg1.DataSource = new ChangHope_DB().Db_ds("select * from YX_Template order by YX_ID", "YX_Template").Tables[0].DefaultView;
        dg1.DataBind();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // This insert must run before the copy below, which identifies the new template as
        // max(YX_ID) of YX_Template.
        new YX_sql().YX_ExecSql("insert into YX_Template (YX_TempName,YX_SkinDir) values (@name,@skin)",
            new SqlParameter("@name", YX_TempName.Text), new SqlParameter("@skin", YX_SkinDir.Text));
        // 新模板带上当前模板各频道页面的副本，才能设为使用后再修改
        new YX_sql().YX_ExecSql("insert into YX_SitModel (YX_TempID,YX_ChannelID,YX_ModelName,YX_ModelContent) select (select max(YX_ID) from YX_Template),YX_ChannelID,YX_ModelName,YX_ModelContent from YX_SitModel where YX_TempID=(select YX_TempID from YX_WebInfo)");
        ChangeHope_fc.Show_Msg("操作成功！", "YX_Module.aspx?ChannelID=" + ChannelID);
    }

    /// <summary>网站正在使用的模板显示“当前使用”，其他模板为设为使用的链接</summary>
    public string Ret_Use(int id)
    {
        // For example, with TempID 3, row 3 shows the bold text and row 5 gets a link carrying
        // YX_MID=5.
        if (id == TempID) return "<b>当前使用</b>";
        return "<a href=\"YX_Module.aspx?YX_FS=Use&amp;ChannelID=" + ChannelID + "&amp;YX_MID=" + id + "\">使用</a>";
    }
}
