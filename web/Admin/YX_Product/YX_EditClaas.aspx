<%@ Page Language="C#" Inherits="Admin_YX_Product_YX_EditClaas" %>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<p><a href="YX_AddClass.aspx?YX_SF=Manage">返回分类管理</a></p>
<table>
<tr><td>所属分类：</td><td><%# ss() %></td></tr>
<tr><td>分类名称：</td><td><asp:TextBox ID="ClassName" runat="server" MaxLength="50" /></td></tr>
<tr><td>关键字：</td><td><asp:TextBox ID="Keys_Words" runat="server" MaxLength="200" Width="300" /></td></tr>
<tr><td>分类说明：</td><td><textarea id="content1" runat="server" rows="5" cols="50"></textarea></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
