/*
 * Validates an uploaded image and saves it under a time-based name. Callers set the allowed types,
 * target directory, web prefix and size limit through the properties, then call UploadPic.
 * UploadPic checks the MIME main type, the byte size and the file extension, in that order. If any
 * check fails, it writes an alert script and ends the response. Otherwise it saves the file under
 * the mapped directory and exposes its web address through _NewFileName.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ChangeHope;
///<summary>
///图片上传类
///</summary>


public enum pictype
{

    gif,
    jpg,
    jpeg,
    bmp,
    swf
}

public class UploadFilePic
{
    /// <summary>
    /// Pipe-separated list of allowed extensions, matched case-insensitively against the file's
    /// extension.
    /// </summary>
    private string picType = "";//类型限制
    private string dirUrl = "";//路径定位
    private string NewFileName = "";
    private int fileLength = 0;//文件限制大小
    private string weburl = "";//网址


    /// <summary>
    /// 图片类型
    /// </summary>
    public string _PicType
    {
        // An empty value becomes "JPEG", so only that extension would pass.
        set { picType = value; if (picType == "") { picType = "JPEG"; } }
    }

    /// <summary>
    ///定位路径
    /// </summary>
    public string _dirUrl
    {
        set { dirUrl = value; }
    }
    /// <summary>
    /// 网址
    /// </summary>
    public string _weburl 
    {
        get { return weburl; }
        set { weburl = value; }
    }
    /// <summary>
    /// 文件大小限制
    /// </summary>
    public int FileLength
    {
        // Zero means unset, so the getter falls back to 1024.
        get { if (fileLength != 0) return fileLength; else return 1024; }
        // Input is in kilobytes and is stored in bytes, e.g. 200 stores 204800.
        set { fileLength = value * 1024; }
    }


    #region 图片上传方法
    /// <summary>
    /// 图片上传方法
    /// </summary>
    /// <param name="FileUpload1"></param>
    public void UploadPic(FileUpload FileUpload1) { 
        string filename, filetype, newfilename;
        int contentlength = 0;
        filename = FileUpload1.FileName;
        contentlength = FileUpload1.PostedFile.ContentLength;
        //获取图片上传类型，只取斜杠前的主类型
        string type = FileUpload1.PostedFile.ContentType;
        // Keeps the part before the slash, e.g. "image/png" gives "image"; a ContentType without a
        // slash makes Substring throw.
        type = type.Substring(0, type.IndexOf("/"));

        #region 上传类型/大小 判断

        //类型在允许类型内
        if (type.CompareTo("image") != 0)
        {
            HttpContext.Current.Response.Write("<script>alert('图片只支持－－－" + picType + "');history.back();</script>");
            // Ending the response stops the request here, so later checks and the save do not run.
            HttpContext.Current.Response.End();

        }
        //允许上传大小限制
        if (contentlength > FileLength)
        {
            HttpContext.Current.Response.Write("<script>alert('图片大小超出范围,只允许上传的大小为" + FileLength + "kb');history.back();</script>");
            HttpContext.Current.Response.End();
        }
        //类型过滤
        int sp = filename.LastIndexOf(".");
        // Takes the text after the last dot, uppercased, e.g. "a.photo.jpg" gives "JPG"; with no
        // dot, sp is -1 and the whole name is used.
        filetype = filename.Substring(sp + 1).ToUpper();
        string[] picarry = ChangeHope_fc.ret_Arry(picType, '|');
        if (picarry == null)
        {
            // Falls back to the enum names gif, jpg, jpeg, bmp and swf.
            picarry = Enum.GetNames(typeof(pictype));
        }
        bool istype = false;
        for (int i = 0; i < picarry.Length; i++)
        {
            if (filetype.CompareTo(picarry[i].ToUpper()) == 0)
            {
                istype = true;
                break;
            }
        }
        if (!istype)
        {
            HttpContext.Current.Response.Write("<script>alert('图片只支持－－－" + picType + "');history.back();</script>");
            HttpContext.Current.Response.End();
        }
        #endregion


        #region 上传图片
        //创建图片名
        newfilename = sjname() + "." + filetype;



        NewFileName = weburl + newfilename;
        // dirUrl is appended directly after the application root, so it must carry its own
        // separators.
        string mapurl = HttpContext.Current.Server.MapPath("~") + dirUrl +  newfilename;
        string filesize = FileUpload1.FileContent.Length.ToString();//文件大小
        ChangHope_DB db = new ChangHope_DB();
        string webr = db.System_Http();

        //直接上传,不二次处理

        FileUpload1.PostedFile.SaveAs(mapurl);
        #endregion

    }
    #endregion


    #region 取得上传顺时间名
    /// <summary>
    /// 取得上传顺时间名
    /// </summary>
    /// <returns></returns>
    public string sjname()
    {
        // Joins year, month, day, hour, minute and millisecond without padding or separators.
        return DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.TimeOfDay.Hours.ToString() + DateTime.Now.TimeOfDay.Minutes.ToString() + DateTime.Now.TimeOfDay.Milliseconds.ToString();

    }
    #endregion
    public string _NewFileName
    {
        get { return NewFileName; }
        set { NewFileName = value; }
    }

}
