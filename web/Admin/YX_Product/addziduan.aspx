<%@ Page Language="C#" Inherits="Admin_YX_Product_addziduan" %>
<html>
<head><title>商品自定义字段</title></head>
<body>
<form id="form1" runat="server">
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
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></td></tr>
</table>
<asp:Repeater ID="Repeater1" runat="server">
<HeaderTemplate><table width="100%"><tr><th>编号</th><th>类型名称</th><th>字段</th><th>操作</th></tr></HeaderTemplate>
<ItemTemplate><tr><td><%# Eval("YX_ID") %></td><td><%# Eval("zdname") %></td>
<td><%# Eval("zd1") %> <%# Eval("zd2") %> <%# Eval("zd3") %> <%# Eval("zd4") %> <%# Eval("zd5") %> <%# Eval("zd6") %> <%# Eval("zd7") %> <%# Eval("zd8") %> <%# Eval("zd9") %> <%# Eval("zd10") %></td>
<td><a href="Edit_ziduan.aspx?YX_ID=<%# Eval("YX_ID") %>">修改</a> <a href="addziduan.aspx?Flag=Del&amp;YX_ID=<%# Eval("YX_ID") %>" onclick="return confirm('确定要删除吗？')">删除</a></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</form>
</body>
</html>
