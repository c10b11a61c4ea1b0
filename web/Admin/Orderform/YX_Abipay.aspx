<%@ Page Language="C#" Inherits="Admin_Orderform_YX_Abipay" %>
<html>
<head><title>支付宝接口设置</title></head>
<body>
<form id="form1" runat="server">
<table width="100%" cellpadding="3" cellspacing="1">
<tr><td colspan="2"><b>支付宝接口设置</b></td></tr>
<tr><td width="150" align="right">安全校验码（Key）：</td><td><asp:TextBox ID="paykey" runat="server" Width="300" /></td></tr>
<tr><td align="right">合作者身份（Partner）：</td><td><asp:TextBox ID="paypartner" runat="server" Width="300" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
