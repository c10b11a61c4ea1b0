<%@ Page Language="C#" Inherits="Admin_YX_Product_YX_Edit" %>
<html>
<head><title>修改厂商</title></head>
<body>
<form id="form1" runat="server">
<p><a href="YX_Facturer.aspx?YX_SF=Admin">返回厂商管理</a></p>
<table>
<tr><td>厂商名称：</td><td><asp:TextBox ID="YX_fcname" runat="server" MaxLength="50" /></td></tr>
<tr><td>厂商地址：</td><td><asp:TextBox ID="YX_fcaddr" runat="server" MaxLength="50" /></td></tr>
<tr><td>网址：</td><td><asp:TextBox ID="YX_fcurl" runat="server" MaxLength="50" /></td></tr>
<tr><td>联系人：</td><td><asp:TextBox ID="YX_fclxs" runat="server" MaxLength="50" /></td></tr>
<tr><td>联系电话：</td><td><asp:TextBox ID="YX_fctel" runat="server" MaxLength="50" /></td></tr>
<tr><td>邮件：</td><td><asp:TextBox ID="YX_fcemail" runat="server" MaxLength="50" /></td></tr>
<tr><td>推荐：</td><td><asp:CheckBox ID="tj" runat="server" /></td></tr>
<tr><td>备注：</td><td><textarea id="YX_fctxt" runat="server" rows="5" cols="50"></textarea></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
