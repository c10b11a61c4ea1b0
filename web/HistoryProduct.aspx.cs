/*
 * Renders a product page from the "Default" template using its own ReplaceHtmlTag. That method
 * starts a new page with a fixed HTML head and style block. It then scans the template for {#...#}
 * tags and appends only the output of each Hope_ShowPro tag. Template text outside the tags is
 * used only to find tags and is not copied. The assembled page then goes through the CMS user,
 * HTML and static tag passes and the skin replacement before being written.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ChangeHope;
using System.Text;
using System.Text.RegularExpressions;
public partial class HistoryProduct : System.Web.UI.Page
{
    ChangeHope_CMS cms = new ChangeHope_CMS();
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Write(ReplaceHtmlTag(cms.GetMob("Default", cms.TemplateID())));

    }


    public string ReplaceHtmlTag(string temp)
    {
        // The pattern is greedy and '.' does not cross newlines, so on a line with two tags one
        // match runs from the first {# to the last #}. Because IndexOf then finds the first #},
        // only the first tag on each line is read: "{#A*1#} x {#B*2#}" yields tag text "A*1".
        string pattern = "{#(.*)#}";
        StringBuilder html = new StringBuilder();
        StringBuilder sb = new StringBuilder();
        string result = "";
        sb.Append(@"
                         <html xmlns='http://www.w3.org/1999/xhtml' >
                        <HEAD><TITLE>{$Hope_Title$}</TITLE> <META http-equiv=keywords content={$Hope_KeysWord$}>
                        <LINK href='{$Hope_SitUrl$}{$Hope_Skin$}index.css' type=text/css rel=stylesheet>
                        <style type='text/css'>
                        <!--
                        .STYLE1 {
	                        color: #FFFFFF;
	                        font-weight: bold;
                        }
                        .STYLE2 {color: #FFFFFF}
                        .STYLE3 {
	                        color: #FF3300;
	                        font-weight: bold;
                        }
                        .STYLE4 {
	                        color: #FF6600;
	                        font-weight: bold;
                        }
                        -->
                        </style>
                        ");

        html.Append(temp);


        MatchCollection matches = Regex.Matches(html.ToString(), pattern);

        foreach (Match m in matches)
        {
            string usertag = "";
            usertag = m.ToString();
            int startIndex = usertag.IndexOf("{#") + 2;
            int endIndex = usertag.IndexOf("#}");


            if (usertag.Substring(startIndex, endIndex - startIndex) != null)
            {

                string tagText = usertag.Substring(startIndex, endIndex - startIndex);
                // Tag text is split on '*': part 0 names the function and part 1 is resolved by
                // GetTagID. Text without '*' throws here, before the try below.
                string[] newstag = tagText.Split('*');
                string FuctonName = newstag[0];//方法名
                string CateValue = newstag[1];//栏目ID
                string[] getCateValue=cms.GetTagID(CateValue);

                try
                {
                    switch (FuctonName)
                    {
                        case "Hope_ShowPro":
                            // Takes the first three values from GetTagID as Int16 category, count
                            // and option arguments. Fewer values or non-numeric ones throw and are
                            // reported by the catch below.
                            sb.Append(cms.Hope_ShowPro(Convert.ToInt16(getCateValue[0]), Convert.ToInt16(getCateValue[1]), Convert.ToInt16(getCateValue[2])));
                            break;

                        // Any other function name adds nothing to the page.
                        default:
                            html = html;
                            break;
                    }

                }
                catch (Exception e)
                {
                    // The error text goes straight to the response, ahead of the returned page,
                    // and the loop moves on to the next tag.
                    HttpContext.Current.Response.Write("可能是你" + usertag.Trim() + "标签的参数个数不对或者个数不对，请仔细检查" + e.Message);
                }
            }

        }



        // These passes run on the assembled page, so placeholders in the fixed head, such as
        // {$Hope_Title$}, are filled here.
        result = cms.GetUserTag(sb.ToString());
        result = cms.ReplaceHtmlTag(result);
        result = cms.GetStaticTag(result);
        result = result.Replace("{$Hope_Skin$}", cms.SitSkinName());
        return result;






    }
}
