using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ChangeHope;

public partial class Admin_YX_Product_Edit_Num : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack == false)
        {
            ChangeHope.ChangHope_Product mypro = new ChangeHope.ChangHope_Product();
            if (Request.QueryString["YX_FS"] == "Admin_KC")
            {
                int YX_ID;
                // RteNum screens YX_MID before it is converted.
                if (ChangeHope.ChangeHope_fc.RteNum(Request.QueryString["YX_MID"]) == true)
                {
                    YX_ID = Convert.ToInt32(Request.QueryString["YX_MID"]);
                    mypro.Open();
                    mypro.SelectPro(YX_ID);  //根据产品Id查询产品信息
                    Edit_Num.Text = mypro.YXKcNum.ToString();  //赋予控件库存数量值
                    mypro.Close();
                }
                else
                {
                    Response.Write("<script>alert('非法参数');history.back()</script>");
                }
                // This returns so that the Del branch below is never reached in the same request.
                return;
            }

            if (Request.QueryString["YX_FS"] == "Del")
            {
                string id = Request.QueryString["YX_MID"];
                YX_sql sq = new YX_sql();
                string sql = "select YX_Spic from YX_Product where YX_ID =@id";
                SqlCommand cmd = new SqlCommand(sql, sq.con);
                cmd.Parameters.AddWithValue("@id", (object)id ?? DBNull.Value);
                SqlDataAdapter da = new SqlDataAdapter(cmd);

                DataSet ds = new DataSet();
                da.Fill(ds, "tbl");
                // If no product matches, Rows[0] throws before anything is deleted.
                String picPath = ds.Tables[0].Rows[0][0].ToString();

                // Picture paths are stored relative to the site root, which is two levels above
                // this folder; only the file name is taken, in the small-picture folder that the
                // uploads use, so no stored path reaches a file outside it.
                String filePath = Server.MapPath("..\\..\\") + "YX_UpFile\\Small\\" + System.IO.Path.GetFileName(picPath.Replace('\\', '/'));
                if (System.IO.File.Exists(filePath))
                {
                    // The picture is deleted before the product row, so a failed row delete leaves
                    // the product without its file.
                    System.IO.File.Delete(filePath);
                }
                mypro.Open();

                mypro.YX_Del("YX_Product", id);   //根据主键删除该产品
                mypro.Close();
                Response.Redirect("AddProduct.aspx?YX_FS=Admin");
            }
        }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        // Convert.ToInt32 throws on empty, non-numeric, or out-of-range stock input, and nothing
        // is written in that case.
        int num = Convert.ToInt32(Edit_Num.Text);
        int YX_ID = Convert.ToInt32(Request.QueryString["YX_MID"]);
        string YX_str = "update YX_Product set YX_KcNum=" + num + " where YX_ID=" + YX_ID;
        YX_sql mysql = new YX_sql();
        mysql.Open();
        mysql.YX_ExecSql(YX_str);
        Response.Write("<script>alert('操作成功！');location.href='AddProduct.aspx?YX_FS=Admin';</script>");
        mysql.Close();
    }
}
