/*
 * Shows four yes/no flags of one product as checkboxes and writes them back. The first request
 * loads the product by YX_MID through SelectPro and ticks each box whose field is 1. Button1_Click
 * then stores 1 or 0 for each box in one update and navigates to AddProduct.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Admin_YX_Product_YX_Edit_Pro : System.Web.UI.Page
{
    ChangeHope.YX_sql Exc_sql = new ChangeHope.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            int yx_mid = Convert.ToInt32(Request["YX_MID"]);
            ChangeHope.ChangHope_Product cpro = new ChangeHope.ChangHope_Product();
            cpro.SelectPro(yx_mid);
            try
            {
                Response.Write(cpro.YXTj);
                
                // Boxes start unticked, so only a value of 1 ticks one.
                if (cpro.YXTPrice == 1)
                {
                    CH16.Checked = true;
                }
                if (cpro.YXTj == 1)
                {
                    CH15.Checked = true;
                }

                if (cpro.YXSm == 1)
                {
                    CH14.Checked = true;
                }
                if (cpro.YXDisplay == 1)
                {
                    CH17.Checked = true;
                }
            }
            catch (Exception e1)
            {
                throw new Exception(e1.Message, e1);
            }
            finally
            {
                // Runs on success and on failure, so cpro is closed before a rethrown exception
                // leaves.
                cpro.Close();
            }
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        int tprice=0;
        int tj=0;
        int sm=0;
        int smt=0;
        // Request lookups ignore case, so "yx_mid" reads the same YX_MID value as the first load;
        // a missing value gives 0.
        int yx_id=Convert.ToInt32(Request["yx_mid"]);
        if (CH16.Checked)
            tprice = 1;
        else
            tprice = 0;
        if (CH15.Checked)
            tj = 1;
        else
            tj = 0;
        if (CH14.Checked)
            sm = 1;
        else
            sm = 0;
        if (CH17.Checked)
            smt = 1;
        else
            smt = 0;

        // An unticked box writes 0, so saving clears that flag.
        string sql = "update yx_product set YX_TPrice=" + tprice + ",yx_tj=" +tj+ ",yx_sm=" +sm+ ",yx_display=" +smt+ " where yx_id=" +yx_id+ "";
        Exc_sql.Executesql(sql);
        Response.Write("<script>alert('操作成功！');location.href='AddProduct.aspx?YX_FS=Admin';</script>");
    }
}
