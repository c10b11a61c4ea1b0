/// <summary>
/// Runs ShopCart.Update on every load, with session state available to it.
/// </summary>
public class temp : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {

    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, System.EventArgs e) {
        ChangeHope.ShopCart.Update();
    }
}
