<%@ Page Language="C#" Inherits="Admin_YX_Product_Edit_Num" %>
<html>
<head><title>库存数量</title></head>
<body>
<form id="form1" runat="server">
<p><a href="AddProduct.aspx?YX_FS=Admin">返回商品管理</a></p>
<p>库存数量：<asp:TextBox ID="Edit_Num" runat="server" Width="80" />
<asp:Button ID="Button3" runat="server" Text="修改" OnClick="Button3_Click" /></p>
</form>
</body>
</html>
