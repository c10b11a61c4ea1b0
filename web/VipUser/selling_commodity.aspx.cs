/*
 * Lists the logged-in seller's products that are still on sale and applies batch actions to the
 * checked rows. Page_Load first handles a delete request: it removes the small image files of the
 * checked products owned by the user, then calls Deleteproduct. It then always rebinds the grid
 * through manage_band, which builds the filter and sort from request values and hands paging to
 * Standny's Pager. The button handlers recommend, unrecommend or take down checked products. Every
 * batch action is limited to rows owned by top_vip1.user_id, and SafeIdList reduces the posted id
 * list to integers first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class VipUser_selling_commodity : System.Web.UI.Page
{
    /// <summary>
    /// One instance per page request. manage_band closes it in its finally block. Control events
    /// run after Page_Load, so the button handlers call YX_ExecSql on it after that Close.
    /// </summary>
    ChangeHope.YX_sql Exc_sql = new ChangeHope.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        

        string delflag;
        delflag="";
        if (Request["del"] != null)
        {
            delflag = Request["del"];
        }

        string submit22;
        submit22="";
        if (Request["submit22"] != null)
        {
            submit22 = Request["submit22"];
        }

        // The delete branch runs only when both the del flag and the submit22 button text are
        // posted. Other postbacks skip straight to rebinding.
        if (delflag == "del" && submit22 == "删除")
        {
            if (Request["YX_CH"] == null)
            {
                ChangeHope.ChangeHope_fc.Show_Msg("请选择要删除的商品");
                Response.End();

            }
            string checkid;

            int userid;

            userid=top_vip1.user_id;
            // Only entries that parse as integers survive. For example, "3, x,7" becomes "3,7".
            checkid = SafeIdList(Request["YX_CH"]);
            //把选择的商品图像文件删除

            string pic;
            string picpath;
            // The YX_UserId condition limits file removal to the current user's own products.
            pic = "select YX_Spic from YX_Product where YX_ID in (" + checkid + ") and YX_UserId=" + userid;
            SqlDataAdapter da1 = new SqlDataAdapter(pic, Exc_sql.con);
            DataSet ds1 = new DataSet();

            da1.Fill(ds1, "tbl");

            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
            {

                pic = ds1.Tables[0].Rows[i][0].ToString();
                // Backslashes become slashes so GetFileName splits on either separator. For
                // example, "YX_UpFile\Small\a.jpg" yields "a.jpg", which is then looked up in
                // YX_UpFile/Small under the parent folder of this page.
                picpath = Server.MapPath(@"..\") + "YX_UpFile/Small/" + System.IO.Path.GetFileName(pic.Replace('\\', '/'));   //只取文件名，小图都在该文件夹
                if (System.IO.File.Exists(picpath))
                {
                    System.IO.File.Delete(picpath);

                }

            }
            // Files are removed before the rows, because the rows hold the paths needed to find
            // the files.
            ChangeHope.ChangHope_DB DB = new ChangeHope.ChangHope_DB();
            DB.Deleteproduct(checkid, userid);

        }
       
        
        // Runs on every request, including postbacks and after a delete, so the grid always
        // reflects the current rows.
        manage_band();

    }


    //序绑定数据
    private void manage_band()
    {
        try
        {
           

            //函数参数
            //showField:指定所要显示的字段,为空时显示所有字段
            //viewTable:要进行分页显示的表
            //orderfield:排序字段
            //iorder:为1是升序
            //CH:自定义条件语句 为空记录全部显示
            string showField;

            showField = "yx_id,YX_Spic,YX_ProductName,YX_progmfs,YX_Proyxq,YX_addtime,YX_ProPrice,YX_ViewNum,YX_KcNum,yx_comity";


            int iorder = 0;
            //是否重复选项
            int Repeat = 0;
            string sTitle="";
       

            string orderfield = "";
            //表
            string viewTable;
            viewTable = "YX_product";

            // A missing iorder is null, which passes this test. Convert.ToInt32(null) then gives
            // 0, the default sort. Non-numeric text throws, and the catch below writes the
            // message.
            if (Request["iorder"] != "")
            {
                iorder = Convert.ToInt32(Request["iorder"]);
            }


            if (Request["Repeat"] != "")
            {
                Repeat = Convert.ToInt32(Request["Repeat"]);
            }


            if (Request["sTitle"] != null)
            {
                // sTitle collects extra conditions, each starting with " and", that are appended
                // to the where clause. Single quotes in the search text are doubled.
                sTitle = sTitle + " and yx_productname like '%" + Request["sTitle"].Replace("'", "''") + "%'";
            }
            //是否重复
            if (Repeat != 0)
            {
                // Keeps only product names that occur more than once in the whole YX_product
                // table, not just among this user's rows.
                sTitle = sTitle + " and [YX_productname] in(select yx_productname from YX_product GROUP BY YX_productname HAVING (COUNT(*)>1))";
            }
            

            if (iorder != 0)
            {
                // Odd codes sort ascending (iorder 1) and even codes descending (iorder 0), by add
                // time, price, view count and stock in pairs. For example, 4 gives YX_proprice
                // with iorder 0. Unknown codes fall back to add time ascending.
                switch (iorder)
                {
                    case 1:
                        orderfield = "YX_addtime";
                        iorder = 1;
                        
                        break;
                    case 2:
                        orderfield = "YX_addtime";
                        iorder = 0;
                     
                        break;
                    case 3:
                        orderfield = "YX_proprice";
                        iorder = 1;
                       
                        break;
                    case 4:
                        orderfield = "YX_proprice";
                        iorder = 0;
                        break;
                    case 5:
                        orderfield = "YX_viewNum";
                        iorder = 1;
                        break;
                    case 6:
                        orderfield = "YX_viewNum";
                        iorder = 0;
                        break;
                    case 7:
                        orderfield = "YX_kcNum";
                        iorder = 1;
                        break;
                    case 8:
                        orderfield = "YX_kcnum";
                        iorder = 0;
                        break;
                    default:
                        orderfield = "YX_addtime";
                        iorder = 1;
                      
                        break;
                }
                
            }
            else
            {
                
                orderfield = "YX_addtime";
                iorder = 1;
                
            }

            // Rows must belong to the user, have yx_zt=0 and have stock above zero. The time since
            // yx_addtime must also be within yx_proyxq. Button2 sets yx_zt to 1, which drops rows
            // from this list.
            Standny.WebControls.Pager.Paging(dg1, WebPager1, viewTable, orderfield, iorder, orderfield, "getdate()-yx_addtime<=yx_proyxq and yx_userid=" + top_vip1.user_id + " and yx_zt=0 and yx_kcnum>0"+sTitle+"", WebPager1.PageSize, WebPager1.CurrentPageIndex, showField);

           
        }
        catch (Exception err)
        {
            // On any failure the message text replaces the grid. The finally block still closes
            // Exc_sql.
            Response.Write(err.Message);
        }
        finally
        {
            Exc_sql.Close();
        }

    }

    /// <summary>
    /// Splits on commas, trims each part, and keeps only parts that int.TryParse accepts, rewritten
    /// in plain form. For example, "12, 05,abc" gives "12,5". Null input gives "".
    /// </summary>
    private static string SafeIdList(string ids)
    {
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        if (ids != null)
        {
            foreach (string s in ids.Split(','))
            {
                int id;
                if (int.TryParse(s.Trim(), out id))
                {
                    list.Add(id.ToString());
                }
            }
        }
        return string.Join(",", list.ToArray());
    }

    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // DataGrid header, footer and pager items have ItemIndex -1, so only data rows get the
        // styling.
        if (e.Item.ItemIndex == -1)
        {
            return;
        }

        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("style", "cursor:hand");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");

    }
    //批量推荐
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (Request["YX_CH"] == null)
        {
            ChangeHope.ChangeHope_fc.Show_Msg("请选择要推荐的商品");
            Response.End();
            
        }
        
        string checkid;
        string strexesql;
        checkid = SafeIdList(Request["YX_CH"]);
        // Setting YX_sptj to 1 marks the products as recommended. Button5 sets it back to 0.
        strexesql = "update yx_product set YX_sptj=1 where yx_id in (" + checkid + ") and yx_userid=" + top_vip1.user_id;
       

        try
        {
            Exc_sql.YX_ExecSql(strexesql);

            // Success uses Show_Msg2 and failure uses Show_Msg.
            ChangeHope.ChangeHope_fc.Show_Msg2("设置成功");
        }
        catch
        {
            ChangeHope.ChangeHope_fc.Show_Msg("参数错误");

        }
    }
    //批量下架
    protected void Button2_Click(object sender, EventArgs e)
    {
        if (Request["YX_CH"] == null)
        {
            ChangeHope.ChangeHope_fc.Show_Msg("请选择要操作的商品");
            Response.End();

        }
        string checkid;
        string strexesql;
        checkid = SafeIdList(Request["YX_CH"]);
        // Setting YX_zt to 1 removes the products from this page's list, which shows only yx_zt=0.
        // The sold page's Button2 sets it back to 0.
        strexesql = "update yx_product set YX_zt=1 where yx_id in (" + checkid + ") and yx_userid=" + top_vip1.user_id;
       
        try
        {
            Exc_sql.YX_ExecSql(strexesql);

           ChangeHope.ChangeHope_fc.Show_Msg2("设置成功");
       
        }
        catch
        {
            ChangeHope.ChangeHope_fc.Show_Msg("参数错误");
        }

        
               
    }
    /// <summary>
    /// Builds a 60×60 image tag with the stored path prefixed by "../". Null or empty paths get the
    /// placeholder image.
    /// </summary>
    public string dispic(string url)
    {
        string coStr;
        
        
        if (url != null&&url!="")
        {
            coStr = "<img src=../" + url + " align=absmiddle  width=60 height=60>";
        }
        else
        {
            coStr = "<img src='../images/nopic.gif' align=absmiddle width=60 height=60>";
        }
        return coStr;
    }
    /// <summary>
    /// Adds the orange label only when the sale mode value is 1. Any other value adds nothing.
    /// </summary>
    public string gmfs(int gm)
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
    /// <summary>
    /// Page_Load has already bound the old page index by the time this runs, so the grid is bound a
    /// second time with the new index.
    /// </summary>
    protected void WebPager1_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
    {
        WebPager1.CurrentPageIndex = e.NewPageIndex;
        manage_band();
    }
    protected void Button5_Click(object sender, EventArgs e)
    {
        if (Request["YX_CH"] == null)
        {
            ChangeHope.ChangeHope_fc.Show_Msg("请选择要推荐的商品");
            Response.End();

        }

        string checkid;
        string strexesql;
        checkid = SafeIdList(Request["YX_CH"]);
        // This reverses Button1 by clearing YX_sptj for the checked products the user owns.
        strexesql = "update yx_product set YX_sptj=0 where yx_id in (" + checkid + ") and yx_userid=" + top_vip1.user_id;


        try
        {
            Exc_sql.YX_ExecSql(strexesql);

            ChangeHope.ChangeHope_fc.Show_Msg2("设置成功");



        }
        catch
        {
            ChangeHope.ChangeHope_fc.Show_Msg("参数错误");

        }
    }
}
