<%@ Page Language="C#" Inherits="Admin_YX_Product_Move_Class" %>
<html>
<head><title>移动商品分类</title></head>
<body>
<form id="form1" runat="server">
<p><a href="YX_AddClass.aspx?YX_SF=Manage">返回分类管理</a></p>
<table>
<tr><th>要移动的分类</th><th>移动到</th></tr>
<tr><td><%= ss() %></td><td><%= ss1() %></td></tr>
<tr><td colspan="2" align="center"><asp:HiddenField ID="HiddenField1" runat="server" /><asp:Button ID="Button1" runat="server" Text="移动" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
