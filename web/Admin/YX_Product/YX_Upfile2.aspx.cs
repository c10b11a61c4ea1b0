/*
 * Saves an uploaded gif, jpg, jpeg or bmp image under YX_UpFile/Big in the application root,
 * giving it a timestamp name. It then writes a script that puts the relative path into the parent
 * page's imgUrl2 field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ChangeHope;
using System.Data.OleDb;
using System.Data.SqlClient;
public partial class Admin_YX_Product_YX_UpFile2 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        

        if (FileUpload1.PostedFile != null)
        {
          
            string path = "YX_UpFile/Big/";
            string filex = this.FileUpload1.FileName;          
            string fname2, newname;
            // With no dot, pos is -1 and the whole name counts as the extension, so "photo" is
            // refused.
            int pos = filex.LastIndexOf(".");
            fname2 = filex.Substring(pos + 1);
            fname2 = fname2.ToLower();

            // The extension is lowercased first, so "PHOTO.JPG" passes.
            if (fname2 != "gif" && fname2 != "jpg" && fname2 != "jpeg" && fname2 != "bmp")
            {

                Response.Write("<script>alert('图片只支持－－－gif|jpg|jpeg|bmp');location.href='YX_Upfile2.aspx';</script>");
                Response.End();
            }
      
                // The name is built from the timestamp, zero-padded down to the millisecond, so
                // only two uploads in the same millisecond would overwrite each other.
                newname = sjname() + "." + fname2;

            string savePath = Server.MapPath("~") + "\\YX_UpFile\\Big\\" + newname;

            FileUpload1.PostedFile.SaveAs(savePath);
            // The path matches the folder the file was saved in, relative to the site root.
            Response.Write("<script>parent.document.form1.imgUrl2.value='" + path + newname + "';</script>");
           
        }
    }
    /// <summary>
    /// Seventeen digits, from the year down to milliseconds.
    /// </summary>
    public string sjname()
    {
        string dblongname=null;
        dblongname = DateTime.Now.ToString("yyyyMMddHHmmssfff");
        return dblongname;
    }

}
