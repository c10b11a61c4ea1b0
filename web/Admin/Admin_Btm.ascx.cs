/*
 * Shows a footer label with the difference of two numbers set through string properties, and reads
 * the CMS title into Websitname on each load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_Admin_Btm : System.Web.UI.UserControl
{
    public double ss=1;
    public double tt=1;
    public string Websitname = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // ss and tt both start at 1, so the label shows 0 unless s_time or end_time is set before
        // Load; end 4 and start 2.5 give 1.5.
        Lab_time.Text =(tt - ss).ToString();
        ChangeHope.ChangeHope_CMS cms = new ChangeHope.ChangeHope_CMS();
        Websitname = cms.Hope_Title;
    }
    /// <summary>
    /// 得到开始时间
    /// </summary>
    public string s_time
    {
        get { return ss.ToString(); }
        set { ss = Convert.ToDouble(value); }
    }
    public string end_time
    {
        get { return tt.ToString(); }
        set { tt = Convert.ToDouble(value); }
    }
}
