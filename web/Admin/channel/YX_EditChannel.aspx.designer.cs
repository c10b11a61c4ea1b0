public partial class Admin_channel_YX_EditChannel {
    protected global::System.Web.UI.WebControls.TextBox YX_ChannelName;
    protected global::System.Web.UI.WebControls.TextBox YX_ChannelDir;
}
