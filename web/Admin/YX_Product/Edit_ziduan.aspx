<%@ Page Language="C#" Inherits="Admin_YX_Product_Edit_ziduan" %>
<html>
<head><title>修改商品自定义字段</title></head>
<body>
<form id="form1" runat="server">
<p><a href="addziduan.aspx">返回</a></p>
<table>
<tr><td>类型名称：</td><td><input type="text" id="zdname" runat="server" maxlength="200" /></td></tr>
<tr><td>字段1：</td><td><input type="text" id="zd1" runat="server" maxlength="200" /></td></tr>
<tr><td>字段2：</td><td><input type="text" id="zd2" runat="server" maxlength="200" /></td></tr>
<tr><td>字段3：</td><td><input type="text" id="zd3" runat="server" maxlength="200" /></td></tr>
<tr><td>字段4：</td><td><input type="text" id="zd4" runat="server" maxlength="200" /></td></tr>
<tr><td>字段5：</td><td><input type="text" id="zd5" runat="server" maxlength="200" /></td></tr>
<tr><td>字段6：</td><td><input type="text" id="zd6" runat="server" maxlength="200" /></td></tr>
<tr><td>字段7：</td><td><input type="text" id="zd7" runat="server" maxlength="200" /></td></tr>
<tr><td>字段8：</td><td><input type="text" id="zd8" runat="server" maxlength="200" /></td></tr>
<tr><td>字段9：</td><td><input type="text" id="zd9" runat="server" maxlength="200" /></td></tr>
<tr><td>字段10：</td><td><input type="text" id="zd10" runat="server" maxlength="200" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
