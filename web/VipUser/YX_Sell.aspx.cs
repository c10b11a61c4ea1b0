/*
 * A code-behind whose Page_Load does nothing, so the page renders only what its markup defines.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Profile;
using System.Data.SqlClient;

public partial class VipUser_YX_Sell : System.Web.UI.Page
{
   
    protected void Page_Load(object sender, EventArgs e)
    {

    }

}
