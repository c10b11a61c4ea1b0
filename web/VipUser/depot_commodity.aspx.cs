/*
 * Lists the products in YX_product owned by top_vip1.user_id, paged into dg1. The iDepotType tab
 * narrows the list to expired rows, YX_zt=1 rows or zero-stock rows, and an optional name search
 * can narrow it further. Page_Load first handles a delete when both del and submitdel carry the
 * expected values, passing the YX_CH ids to ChangHope_DB.Deleteproduct, and then rebinds.
 * Button2_Click sets YX_zt to 0 on checked products. The dg1 edit, cancel and update commands let
 * one row's yx_kcnum be edited inline, and each of them rebinds through manage_band. skin emits
 * script that highlights the tab matching iDepotType.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ChangeHope;
using System.Text.RegularExpressions;
using Standny.WebControls;
using System.Web.Configuration;

public partial class VipUser_depot_commodity : System.Web.UI.Page
{
    ChangeHope.YX_sql Exc_sql = new ChangeHope.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Absent values become empty strings, so the comparisons below never meet null.
        string del = "";
        if (Request["del"] != null)
        {
            del = Request["del"];
        }
        string submitdel = "";
        if (Request["submitdel"] != null)
        {
            submitdel = Request["submitdel"];
        }

        // The delete path runs only when both posted values match exactly. It can run on any
        // request, postback or not.
        if (del == "del" && submitdel == "删除")
        {
            if (Request["YX_CH"] == null)
            {
                // Response.End stops processing when nothing was checked, so Deleteproduct never
                // receives null.
                ChangeHope_fc.Show_Msg("请选择要删除的商品");
                Response.End();
            }
            string ids = Request["YX_CH"];
            int userid = top_vip1.user_id;
            ChangHope_DB db = new ChangHope_DB();
            db.Deleteproduct(ids, userid);
        }
        // Rebinds on the first load and after a delete so removed rows disappear. Other postbacks
        // rebind from their own handlers.
        if (!IsPostBack || submitdel == "删除")
        {
            manage_band();
        }
    }

    private void manage_band()
    {
        try
        {
            string sTitle = "";
            if (Request.QueryString["sTitle"] != null && Request.QueryString["sTitle"] != "")
            {
                sTitle = Server.UrlDecode(Request["sTitle"]);
            }
            string key = "";
            string table = "YX_product";
            string Fields = "YX_ID,YX_spic,YX_ProductName,YX_Proyxq,YX_ProPrice,YX_progmfs,YX_ViewNum,YX_KcNum,YX_addtime";
            int fieldtype = 1;
            int iDepotType = 0;
            string strWhere = "yx_userid=" + top_vip1.user_id + "";
            if (Request["iDepotType"] != null)
            {
                iDepotType = Convert.ToInt32(Request["iDepotType"]);
            }
            // Tab 1 keeps rows where the time since yx_addtime exceeds yx_proyxq. SQL Server
            // compares the datetime difference with the number as a count of days, so a product
            // added 10 days ago with yx_proyxq 7 is listed. A value of 0, or any value other than
            // 1 to 3, adds no tab condition.
            if (iDepotType == 1)
            {
                 strWhere += " and getdate()-yx_addtime>yx_proyxq";
            }
            else if (iDepotType == 2)
            {
                strWhere += " and YX_zt=1";
            }
            else if (iDepotType == 3)
            {
                strWhere += " and YX_kcnum=0";
            }
            if (sTitle != "")
            {
                // Apostrophes are doubled so the search text stays inside the LIKE literal.
                strWhere += " and yx_productname like '%" + sTitle.Replace("'", "''") + "%'";
            }
            key = "YX_addtime";
            fieldtype = 1;

            // YX_addtime is passed for both key arguments of the pager.
            Pager.Paging(dg1, WebPager1, table, key, fieldtype, key, strWhere, WebPager1.PageSize, WebPager1.CurrentPageIndex, Fields);
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        if (Request["YX_CH"] == null)
        {
            ChangeHope_fc.Show_Msg("请选择要操作的商品");
            Response.End();
        }
        string ids = Request["YX_CH"];
        // Only comma-separated digits with optional whitespace pass, for example "5,9".
        if (ids == null || !IsIdList(ids))
        {
            ChangeHope_fc.Show_Msg("参数错误");
            return;
        }

        // The yx_userid condition keeps the update to products owned by top_vip1.user_id.
        string sql = "update yx_product set YX_zt=0 where yx_id in (" + ids + ") and yx_userid=" + top_vip1.user_id + "";
        try
        {
            Exc_sql.YX_ExecSql(sql);
            ChangeHope_fc.Show_Msg2("设置成功");
        }
        catch
        {
            ChangeHope_fc.Show_Msg("参数错误");
        }
    }

    private static bool IsIdList(string ids)
    {
        return Regex.IsMatch(ids, @"^\s*\d+\s*(,\s*\d+\s*)*$");
    }

    /// <summary>
    /// A non-empty url is prefixed with "../". A null or empty url gets the placeholder image.
    /// </summary>
    public string dispic(string url)
    {
        string bb = "";
        if (url != null && url != "")
        {
            bb = "<img src=../" + url + " align=absmiddle  width=60 height=60>";
        }
        else
        {
            bb = "<img src='../images/nopic.gif' align=absmiddle width=60 height=60>"; 
        }
        return bb;
    }
    /// <summary>
    /// The default here is 1, so when iDepotType is absent the first tab is highlighted, while
    /// manage_band treats the same request as 0 and adds no tab filter. Values other than 1 to 3
    /// return an empty string.
    /// </summary>
    public string skin()
    {
        int iDepotType = 1;
        string bb = "";
        if (Request["iDepotType"] != null)
        {
            iDepotType = Convert.ToInt32(Request["iDepotType"]);
        }
        if (iDepotType == 1)
        {
            bb = "<script language=javascript>document.getElementById('top1').className='menuHere';document.getElementById('top2').className='menuWill';document.getElementById('top3').className='menuWill';</script>";
        }
        else if (iDepotType == 2)
        {
            bb = "<script language=javascript>document.getElementById('top1').className='menuWill';document.getElementById('top2').className='menuHere';document.getElementById('top3').className='menuWill';</script>";
        }
        else if (iDepotType == 3)
        {
            bb = "<script language=javascript>document.getElementById('top1').className='menuWill';document.getElementById('top2').className='menuWill';document.getElementById('top3').className='menuHere';</script>";
        }
        return bb;
    }
    protected void dg1_EditCommand(object source, DataGridCommandEventArgs e)
    {
        // Setting EditItemIndex before rebinding makes that row render with its edit template.
        dg1.EditItemIndex = e.Item.ItemIndex;
        manage_band();

    }
    protected void dg1_CancelCommand(object source, DataGridCommandEventArgs e)
    {
        // -1 means no row is in edit mode.
        dg1.EditItemIndex = -1;
        manage_band();
    }

    protected void dg1_UpdateCommand(object source, DataGridCommandEventArgs e)
    {
        int num = 0;
        // TextBox1 comes from the edit template of the row being updated.
        TextBox myTextBox = (TextBox)e.Item.FindControl("TextBox1");
        Response.Write(myTextBox.Text);
        if (myTextBox.Text == "")
        {
            ChangeHope_fc.Show_Msg("请输入数正确的数量");
        }
        // Convert.ToInt32 throws on text that is not a whole number.
        num = Convert.ToInt32(myTextBox.Text);
        if (num == 0)
        {
            ChangeHope_fc.Show_Msg("数量不能为0,请填写正确");
        }
        // The product id is read from the literal text bound in cell 1 of the edited row, and it
        // must parse as an int.
        string proid = ((System.Web.UI.DataBoundLiteralControl)e.Item.Cells[1].Controls[0]).Text;
        // The yx_userid condition restricts the stock change to a product owned by
        // top_vip1.user_id.
        string sql = "update yx_product set yx_kcnum=" + num + " where yx_userid=" + top_vip1.user_id + " and yx_id=" + Convert.ToInt32(proid) + "";
        try
        {
            Exc_sql.YX_ExecSql(sql);
        }
        catch
        {
            ChangeHope_fc.Show_Msg("参数错误");
        }
        // EditItemIndex is not reset here, so after the rebind the row still renders in edit mode,
        // now showing the new count.
        manage_band();
    }
    public string  gmfs(int gm)
    {
        if (gm == 1)
        {
            return "&nbsp;&nbsp;&nbsp;<font color=#ff6600>拍卖</font>";
        }
        else
        {
        return "";
        }
    }
    protected void WebPager1_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
    {
        // The index is set before rebinding because manage_band reads it.
        WebPager1.CurrentPageIndex = e.NewPageIndex;
        manage_band();
    }
    protected void dg1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
