<%@ Page Language="C#" Inherits="Admin_channel_add" %>
<html>
<head runat="server"><title>文章分类</title></head>
<body>
<form id="form1" runat="server">
<p><a href="add.aspx?action=add&amp;ChannelID=<%= ChannelID %>">添加分类</a> | <a href="add.aspx?ChannelID=<%= ChannelID %>">管理分类</a></p>
<asp:Panel ID="Panel1" runat="server">
<table>
<tr><td>分类名称：</td><td><asp:TextBox ID="ClassName" runat="server" MaxLength="50" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" Width="100%">
<Columns>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_ClassName" HeaderText="分类名称" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="add.aspx?YX_FS=Del&amp;ChannelID=<%# ChannelID %>&amp;YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定删除该分类及其文章？')">删除</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</asp:Panel>
</form>
</body>
</html>
