<%@ Page Language="C#" Inherits="Admin_Matches_YX_OnlineHK" %>
<html>
<head><title>在线支付帐户</title></head>
<body>
<form id="form1" runat="server">
<table width="100%" cellpadding="3" cellspacing="1">
<tr><td colspan="2"><b>在线支付帐户 <asp:Label ID="Label1" runat="server" /></b></td></tr>
<tr><td width="120" align="right">名称：</td><td><asp:TextBox ID="TextBox2" runat="server" /></td></tr>
<tr><td align="right">商户号：</td><td><asp:TextBox ID="TextBox3" runat="server" Width="300" /></td></tr>
<tr><td align="right">密钥：</td><td><asp:TextBox ID="TextBox4" runat="server" Width="300" /></td></tr>
<tr><td align="right">收款帐号：</td><td><asp:TextBox ID="TextBox7" runat="server" Width="300" /></td></tr>
<tr><td align="right">启用：</td><td><asp:CheckBox ID="CheckBox1" runat="server" Text="启用" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
</table>
<table width="100%" cellpadding="3" cellspacing="1">
<tr><td colspan="2"><b>在线支付帐户 <asp:Label ID="Label2" runat="server" /></b></td></tr>
<tr><td width="120" align="right">名称：</td><td><asp:TextBox ID="TextBox1" runat="server" /></td></tr>
<tr><td align="right">商户号：</td><td><asp:TextBox ID="TextBox5" runat="server" Width="300" /></td></tr>
<tr><td align="right">密钥：</td><td><asp:TextBox ID="TextBox6" runat="server" Width="300" /></td></tr>
<tr><td align="right">启用：</td><td><asp:CheckBox ID="CheckBox2" runat="server" Text="启用" /></td></tr>
<tr><td></td><td><asp:Button ID="Button2" runat="server" Text="保存" OnClick="Button2_Click" /></td></tr>
</table>
</form>
</body>
</html>
