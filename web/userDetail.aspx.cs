/*
 * Shows and saves the profile of the user whose name comes from decrypting CH_username in the
 * cookie named by ProductCMS.GetCookieName. On the first request Page_Load reads that yx_userinfo
 * row into the form. It splits stored phone and fax on '-' into three boxes each and keeps the
 * province and city ids in prov2 and city2 for area. buuton1_Click builds a parameterized update
 * that adds the password and photo columns only when those were supplied, hashing the new password
 * after ClearInputString strips characters from it. area writes the script that sets the province
 * and city menus to the stored values.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using ChangeHope;
using RALTAFEN.ProductPages;
using System.Text;
public partial class UserDetail : System.Web.UI.Page
{
    /// <summary>
    /// buuton1_Click opens this helper's connection for the update and closes and disposes it in
    /// its finally block.
    /// </summary>
    private YX_sql Exsql = new YX_sql();

    /// <summary>
    /// Set only on the first load by Page_Load and read by area. On postbacks they keep their
    /// default of 0.
    /// </summary>
    public int prov2;
    public int city2;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The CASE expressions turn the sex and authentication codes into display text, and a
            // code not listed becomes NULL. Apostrophes in the decrypted name are doubled to keep
            // it inside the string literal.
            string strSqlUserInfo = "select YX_UserPwdQuestion,YX_UserAnswer,yx_user_icd,photo,yx_usertel,yx_productEmail,yx_userEmail,yx_fax,yx_sf,yx_cs,yx_productCode,yx_userAddr,yx_User,yx_userTname,yx_mobel,yx_userTname,yx_userSex=(case yx_userSex when 1 then '男' when 0 then '女' end),yx_authentication=(case yx_authentication when 1 then '已认证' when 0 then '未认证' when 2 then '待认证' end) from yx_userinfo where yx_user='" + ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()]["CH_username"]).Replace("'", "''") + "'";

            SqlDataReader sdrUserInfo = Exsql.Re_dr(strSqlUserInfo);
            // If several rows matched, each later row would overwrite the controls filled by the
            // earlier one.
            while (sdrUserInfo.Read())
            {
                // A stored "010-1234-56" splits into three parts. A value without '-' gives one
                // part, which goes into the middle box.
                string[] TrueNumber = sdrUserInfo["yx_userTel"].ToString().Split('-');
                Label1.Text = ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()]["CH_username"]);
                userNickName.Value = sdrUserInfo["yx_userTname"].ToString();
                if (sdrUserInfo["yx_userSex"].ToString().Equals("男") == true)
                {
                    radio1.Checked = true;
                }
                else
                {
                    radio2.Checked = true;
                }
                YX_UserPwdQuestion.Value = sdrUserInfo["YX_UserPwdQuestion"].ToString();
                YX_UserAnswer.Value = sdrUserInfo["YX_UserAnswer"].ToString();

                Text1.Value = sdrUserInfo["YX_UserEmail"].ToString();
                mobile.Value = sdrUserInfo["yx_mobel"].ToString();
                trueName.Value = sdrUserInfo["yx_userTname"].ToString();
                IdCard.Value = sdrUserInfo["yx_user_icd"].ToString();
                userAddr.Value = sdrUserInfo["yx_useraddr"].ToString();
                postCode.Value = sdrUserInfo["yx_productCode"].ToString();
                // Unlike the phone, a fax with no '-' fills none of the fax boxes.
                string[] faxNumber = sdrUserInfo["yx_fax"].ToString().Split('-');
                if (TrueNumber.Length > 1)
                {
                    sPhoneNum1.Value = TrueNumber[0];
                    sPhoneNum2.Value = TrueNumber[1];
                }
                else 
                {
                    sPhoneNum2.Value = TrueNumber[0];
                }
                this.status.Text = sdrUserInfo["yx_authentication"].ToString();
                if (TrueNumber.Length >= 3)
                {
                    sPhoneNum3.Value = TrueNumber[2];
                }
                if (faxNumber.Length > 1)
                {
                    sFaxNum1.Value = faxNumber[0];
                    sFaxNum2.Value = faxNumber[1];
                }
                if (faxNumber.Length >= 3)
                {
                    sFaxNum3.Value = faxNumber[2];
                }
                trademethod.Text = sdrUserInfo["yx_mobel"].ToString();
                // These feed area, which selects the stored province and city in the menus.
                prov2 = Convert.ToInt32(sdrUserInfo["YX_sf"]);
                city2 = Convert.ToInt32(sdrUserInfo["YX_cs"]);
            }
            sdrUserInfo.Close();
            sdrUserInfo.Dispose();
        }
    }

    //修改个人资料
    protected void buuton1_Click(object sender, EventArgs e)
    {
        string strSql = "";
        string ImgUrl = "";
        if( Request["modifyPassword"]!= AgainPassword.Value )
        {
            ChangeHope_CMS.Show_Msg("两次输入的密码不一样,请重新输入","userDetail.aspx");
        }
        // The connection opens before any later step can fail. The finally block at the end closes
        // it only if execution reaches the try.
        Exsql.Open();
        SqlCommand pcmd = new SqlCommand();
        // Parameters are declared with type and size up front. The optional @modifyPassword and
        // @photo are added only when used, so the statement chosen below finds every parameter it
        // names.
        pcmd.Parameters.Add(new SqlParameter("@UserSex", SqlDbType.NVarChar, 50));
        pcmd.Parameters.Add(new SqlParameter("@Live", SqlDbType.NVarChar, 200));
        pcmd.Parameters.Add(new SqlParameter("@Email", SqlDbType.NVarChar, 40));
        pcmd.Parameters.Add(new SqlParameter("@Mobile", SqlDbType.NVarChar, 11));
        pcmd.Parameters.Add(new SqlParameter("@RealName", SqlDbType.NVarChar, 20));
        pcmd.Parameters.Add(new SqlParameter("@IdentityCardNumber", SqlDbType.NVarChar, 20));
        pcmd.Parameters.Add(new SqlParameter("@DetailAddress", SqlDbType.NVarChar, 50));
        pcmd.Parameters.Add(new SqlParameter("@PostCode", SqlDbType.NVarChar, 6));
        pcmd.Parameters.Add(new SqlParameter("@TouchPhone", SqlDbType.NVarChar, 20));
        pcmd.Parameters.Add(new SqlParameter("@FaxNumber", SqlDbType.NVarChar, 50));
        pcmd.Parameters.Add(new SqlParameter("@TradeMethod", SqlDbType.NVarChar, 4));
        pcmd.Parameters.Add(new SqlParameter("@Province", SqlDbType.NVarChar, 50));
        pcmd.Parameters.Add(new SqlParameter("@City", SqlDbType.NVarChar, 40));

        if (Request["modifyPassword"] != null && Request["modifyPassword"] != "")
        {
            pcmd.Parameters.Add(new SqlParameter("@modifyPassword", SqlDbType.NVarChar, 120));
        }
        // The upload accepts the jpeg, jpg, bmp and gif types with FileLength 50. ImgUrl takes the
        // generated file name stored in the photo column.
        if (photo.FileName != null && photo.FileName != "")//上传的文件是否存在
        {
            UploadFilePic upphoto2 = new UploadFilePic();
            upphoto2._dirUrl = "\\YX_UpFile\\Small\\";
            upphoto2._weburl = "YX_UpFile/Small/";
            upphoto2._PicType = "jpeg|jpg|bmp|gif";//允许上传类容
            upphoto2.FileLength = 50;//设置对上传文件的长度
            upphoto2.UploadPic(photo);//上传图片。
            ImgUrl = upphoto2._NewFileName;//图片的名称由随程序生成
            pcmd.Parameters.Add(new SqlParameter("@photo", SqlDbType.NVarChar, 80));
        }

        // Sex is taken from whichever radio button is checked.
        pcmd.Parameters["@UserSex"].Value = radio1.Checked ? radio1.Value : radio2.Value;
        pcmd.Parameters["@Live"].Value = userAddr.Value;
        pcmd.Parameters["@Email"].Value = Text1.Value;
        pcmd.Parameters["@Mobile"].Value = mobile.Value;
        pcmd.Parameters["@RealName"].Value = trueName.Value;
        pcmd.Parameters["@IdentityCardNumber"].Value = IdCard.Value;
        pcmd.Parameters["@DetailAddress"].Value = userAddr.Value;
        pcmd.Parameters["@PostCode"].Value = postCode.Value;
        // Phone and fax are rejoined as three '-'-separated parts, matching the split in
        // Page_Load. Empty boxes give values such as "-1234-".
        pcmd.Parameters["@TouchPhone"].Value =sPhoneNum1.Value+ "-" + sPhoneNum2.Value + "-" + sPhoneNum3.Value;
        pcmd.Parameters["@FaxNumber"].Value = sFaxNum1.Value + "-" + sFaxNum2.Value + "-" + sFaxNum3.Value;
        pcmd.Parameters["@TradeMethod"].Value = trademethod.Text;
        // Province and city come from the raw posted prov and city fields filled by the linked
        // menus.
        pcmd.Parameters["@Province"].Value = Request["prov"];
        pcmd.Parameters["@City"].Value = Request["city"];

        if (photo.FileName != "" && photo.FileName != null)
        {
            pcmd.Parameters["@photo"].Value = ImgUrl;
        }
        // ClearInputString trims the posted password and removes quotes, angle brackets, spaces
        // and apostrophes. The result passes through newstr and is then MD5-hashed by
        // HashPasswordForStoringInConfigFile. For example, "a b<c" is hashed as newstr("abc").
        string passwordHash = FormsAuthentication.HashPasswordForStoringInConfigFile(ChangeHope.ChangeHope_fc.newstr(ClearInputString(Request["modifyPassword"], Request["modifyPassword"].Length)), "md5");
        if (Request["modifyPassword"] != "" && Request["modifyPassword"] != null)
        {
            pcmd.Parameters["@modifyPassword"].Value = passwordHash;
        }
        // The WHERE key is the decrypted cookie user name, the same name Page_Load loaded.
        pcmd.Parameters.AddWithValue("@UserName", ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()]["CH_username"]).ToString());

        // Four statements cover password plus photo, password only, photo only and neither. Each
        // one references exactly the parameters added above.
        if (Request["modifyPassword"] != null && Request["modifyPassword"] != "")
        {
            if (photo.FileName != null && photo.FileName != "")
            {
                strSql = "update YX_UserInfo set yx_userSex=@UserSex,yx_userAddr=@Live,yx_userEmail=@Email,yx_mobel=@Mobile,yx_userTname=@RealName,yx_user_icd=@IdentityCardNumber,yx_productCode=@PostCode,yx_usertel=@TouchPhone,yx_Fax=@FaxNumber,yx_sf=@Province,yx_cs=@City,yx_userpasswd=@modifyPassword,photo=@photo where yx_user=@UserName";
            }
            else
            {
                strSql = "update YX_UserInfo set yx_userSex=@UserSex,yx_userAddr=@Live,yx_userEmail=@Email,yx_mobel=@Mobile,yx_userTname=@RealName,yx_user_icd=@IdentityCardNumber,yx_productCode=@PostCode,yx_usertel=@TouchPhone,yx_Fax=@FaxNumber,yx_sf=@Province,yx_cs=@City,yx_userpasswd=@modifyPassword where yx_user=@UserName";
            }
        }
        else if (photo.FileName != null && photo.FileName != "")
        {
            strSql = "update YX_UserInfo set yx_userSex=@UserSex,yx_userAddr=@Live,yx_userEmail=@Email,yx_mobel=@Mobile,yx_userTname=@RealName,yx_user_icd=@IdentityCardNumber,yx_productCode=@PostCode,yx_usertel=@TouchPhone,yx_Fax=@FaxNumber,yx_sf=@Province,yx_cs=@City,photo=@photo where yx_user=@UserName";
        }
        else
        {
            strSql = "update YX_UserInfo set yx_userSex=@UserSex,yx_userAddr=@Live,yx_userEmail=@Email,yx_mobel=@Mobile,yx_userTname=@RealName,yx_user_icd=@IdentityCardNumber,yx_productCode=@PostCode,yx_usertel=@TouchPhone,yx_Fax=@FaxNumber,yx_sf=@Province,yx_cs=@City  where yx_user=@UserName";
        }

        pcmd.Connection = Exsql.con;
        pcmd.CommandText = strSql;
        try
        {
            pcmd.ExecuteNonQuery();
        }
        catch (Exception ex)
        {
            // Only the message is kept, so the new exception has neither the original type nor its
            // stack trace.
            throw new Exception(ex.Message);
        }
        finally
        {
            // The connection is closed and disposed whether or not the update failed.
            Exsql.Close();
            Exsql.Dispose();
        }
        // The success message is reached only when ExecuteNonQuery did not throw.
        ChangeHope.ChangeHope_fc.Show_Msg("操作成功！");
    }

    // 连动菜单
    public void area()
    {
        string str;
        // The emitted onload calls province with prov2, then calls cityName with the selected
        // province value and city2, so the menus show the stored choice.
        str = "<script language=javascript>function window.onload(){province(" + prov2 + ");cityName(document.form_basic_admin.prov.value," + city2 + ");}</script>";
        Response.Write(str);
    }
    /// <summary>
    /// Returns an empty string for null or empty input. Otherwise it trims, cuts to maxlength,
    /// drops quotes, angle brackets and spaces, and then removes apostrophes. For example, "  it's
    /// &lt;ok&gt; " becomes "it's &lt;ok&gt;", then "it'sok", then "itsok".
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder retVal = new StringBuilder();
        if (inputstring != null && inputstring != string.Empty)
        {
            inputstring = inputstring.Trim();

            if (inputstring.Length > maxlength)
                inputstring = inputstring.Substring(0, maxlength);

            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case '"':
                        retVal.Append("");
                        break;
                    case '>':
                        retVal.Append("");
                        break;
                    case '<':
                        retVal.Append("");
                        break;
                    case ' ':
                        retVal.Append("");
                        break;
                    default:
                        retVal.Append(inputstring[i]);
                        break;
                }
            }
            retVal.Replace("'", "");
        }
        return retVal.ToString();
    }
}
