/*
 * On first load only, redirects to index.aspx when Exec_check returns true; postbacks and a false
 * result let the page render normally.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ChangeHope;

public partial class Admin_YX_AdminWeb : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack) //第一次加载时
            if (ChangeHope_fc.Exec_check() == true)
                Response.Redirect("index.aspx");
    }
}
