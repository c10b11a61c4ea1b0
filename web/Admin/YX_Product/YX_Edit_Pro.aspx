<%@ Page Language="C#" Inherits="Admin_YX_Product_YX_Edit_Pro" %>
<html>
<head><title>修改商品</title></head>
<body>
<form id="form1" runat="server">
<p><a href="AddProduct.aspx?YX_FS=Admin">返回商品管理</a></p>
<table>
<tr><td>商品属性：</td><td>
<asp:CheckBox ID="CH16" runat="server" Text="特价商品" />
<asp:CheckBox ID="CH15" runat="server" Text="推荐商品" />
<asp:CheckBox ID="CH14" runat="server" Text="首页商品" />
<asp:CheckBox ID="CH17" runat="server" Text="显示" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
