/*
 * Serves the home page. A Flag=LoginOut request expires the login cookie, and possibly forum
 * cookies chosen by the YX_BBSTYPE app setting. Only on the first load of the page, a DC request
 * with rad adds one vote to a YX_Inves row. A flag=login request ends with an empty response.
 * Otherwise the "Default" template, expanded by ChangeHope_CMS.GetAllTag, is written straight to
 * the response.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ChangeHope;
using System.Data.SqlClient;
using System.Text;
public partial class _Default : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();


    protected void Page_Load(object sender, EventArgs e)
    {
        // Logout is handled before the postback check, so it applies to any request carrying
        // Flag=LoginOut, and the page still renders afterwards.
        if (Request.Params["Flag"] == "LoginOut")
        {
            if (Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()] != null)
            {
                // YX_BBSTYPE picks which forum's cookies are also cleared: 1 adds nothing, 2
                // expires the "dnt" and "dnttemplateid" cookies, and any other value, including 0
                // from a missing setting, skips both.
                int sType = Convert.ToInt32(System.Configuration.ConfigurationSettings.AppSettings["YX_BBSTYPE"]);
                if (sType == 1)
                {
                    ;
                }
                else if (sType == 2)
                {
                    System.Web.HttpCookie myCookie = new HttpCookie("dnt");

                    //删除客户端cookies.
                    myCookie.Values.Clear();
                    // A cookie is deleted by sending a same-named, empty cookie that expired a
                    // year ago, which the browser then discards.
                    myCookie.Expires = DateTime.Now.AddYears(-1);
                    HttpContext.Current.Response.AppendCookie(myCookie);

                    Discuz.Common.Utils.WriteCookie("dnttemplateid", "", -999999);
                }
                System.Web.HttpCookie myCookie2 = new HttpCookie(RALTAFEN.ProductPages.ProductCMS.GetCookieName());

                //删除客户端cookies.
                myCookie2.Values.Clear();
                myCookie2.Expires = DateTime.Now.AddYears(-1);
                HttpContext.Current.Response.AppendCookie(myCookie2);
            }
        }
        if (!this.IsPostBack)
        {
            #region
            if (Request["DC"] != null)
            {
                if (Request.Params["rad"] != null)
                {
                    Exsql.Open();
                    // rad goes through Convert.ToInt16, so non-numeric text or a value outside
                    // -32768..32767 throws before the update runs.
                    string sql = "update YX_Inves set YX_OkNum=YX_OkNum+1 where YX_ID=" + Convert.ToInt16(Request.Params["rad"]);
                    Exsql.Executesql(sql);
                    ChangeHope_fc.Show_Msg("感谢你的投票！", "Default.aspx");
                }
                else
                {
                    ChangeHope_fc.Show_Msg("请选择要投票的项目");
                }
            }
            if (Request["flag"] == "login")
            {
                string name = Request["Yx_vipName"];
                Response.End();

            }

            #endregion
            // The connection opened here is closed only after the rendered template has been
            // written.
            Exsql.Open();

            string temp = "";
            StringBuilder sb = new StringBuilder();
            ChangeHope_CMS cms = new ChangeHope_CMS();

            temp = cms.GetAllTag("Default");

            sb.Append(temp);
            Response.Write(sb.ToString());
            Exsql.Close();

        }

    }



}
