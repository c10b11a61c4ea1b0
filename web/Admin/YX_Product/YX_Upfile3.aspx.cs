using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Admin_YX_Product_YX_UpFile3 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (FileUpload1.PostedFile != null)
        {
            string Path = "YX_UpFile/Small/";
            string filename = FileUpload1.FileName;
            // The extension is taken after the last dot, so "a.b.jpg" gives "jpg"; a name without
            // a dot gives the whole name.
            int j = filename.LastIndexOf(".");
            string k;
            k = filename.Substring(j + 1).ToLower();
            if (k != "gif" && k != "jpg" && k != "jpeg" && k != "bmp")
            {
                Response.Write("<script>alert('图片只支持－－－gif|jpg|jpeg|bmp');location.href='YX_Upfile3.aspx';</script>");
                // Response.End stops the request, so a rejected file is never saved.
                Response.End();
            }

            string filename1 = sjname() + "." + k;//文件名称
            string save = Server.MapPath("~") + "\\YX_UpFile\\Small\\" + filename1;//文件名称加上相对路径


            int file1 = (int)FileUpload1.FileContent.Length;

            //保存路径 + 时间生成的文件名 + 源文件的扩展名
            FileUpload1.PostedFile.SaveAs(save);//保存文件


            // Puts the relative path into the imgUrl2 field of the parent form that hosts this
            // page.
            Response.Write("<script>parent.document.form1.imgUrl2.value='" + Path + filename1 + "';</script>");

        }

    }
    #region 时间串
    /// <summary>
    /// 上传图片文件名
    /// </summary>
    /// <returns></returns>
    public string sjname()
    {
        string str = null;
        // Fields are zero-padded down to the millisecond, so different times give different
        // strings; only two uploads in one millisecond would share a name.
        str = DateTime.Now.ToString("yyyyMMddHHmmssfff");
        return str;
    }
    #endregion
}
