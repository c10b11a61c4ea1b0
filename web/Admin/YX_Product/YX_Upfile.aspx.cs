using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_YX_Product_YX_Upfile : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (FileUpload1.PostedFile != null)
        {
            string savePath = "YX_UpFile/Small/";
            string fileName = FileUpload1.FileName;
            int indextemp;
            string houzui;
            // Takes everything after the last dot, so "a.b.jpg" yields "jpg".
            indextemp = fileName.LastIndexOf(".");
            houzui = fileName.Substring(indextemp + 1).ToLower();
            if (houzui != "gif" && houzui != "jpg" && houzui != "jpeg" && houzui != "bmp")
            {
                Response.Write("<script>alert('图片只支持－－－gif|jpg|jpeg|bmp');location.href='YX_Upfile.aspx';</script>");
                // Response.End stops the request here, so a rejected file is never saved.
                Response.End();
            }
            fileName = sjname() + "." + houzui;
            string uploadfile = Server.MapPath("~") + "\\YX_UpFile\\Small\\" + fileName;//上传图片的全路径文件名
            int filesize = (int)FileUpload1.FileContent.Length;
            FileUpload1.PostedFile.SaveAs(uploadfile);
            // Writes the relative path into the imgUrl field of the parent page that hosts this
            // upload frame.
            Response.Write("<script>parent.document.form1.imgUrl.value='" + savePath + fileName + "';</script>");
        }
    }
    /// <summary>
    /// Builds a name from the current time, each part zero-padded down to the millisecond, so only two
    /// uploads in the same millisecond would share a name.
    /// </summary>
    public string sjname()
    {
        string strRnd=null;
        strRnd =  System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
        return strRnd;
    }
}
