<%@ Page Language="C#" Inherits="Admin_channel_YX_EditChannel" %>
<html>
<head runat="server"><title>频道管理</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td colspan="2"><b>频道管理</b></td></tr>
<tr><td>频道名称：</td><td><asp:TextBox ID="YX_ChannelName" runat="server" MaxLength="50" /></td></tr>
<tr><td>频道目录：</td><td><asp:TextBox ID="YX_ChannelDir" runat="server" MaxLength="50" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
