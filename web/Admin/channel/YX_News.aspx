<%@ Page Language="C#" Inherits="Admin_channel_YX_News" %>
<html>
<head runat="server"><title>文章管理</title></head>
<body>
<form id="form1" runat="server">
<p><a href="YX_News.aspx?ChannelID=<%= ChannelID %>">添加文章</a> | <a href="YX_News.aspx?YX_FS=Admin&amp;ChannelID=<%= ChannelID %>">管理文章</a></p>
<asp:Panel ID="Panel1" runat="server">
<table border="0" cellpadding="3" cellspacing="1" width="100%">
<tr><td width="120">文章标题：</td><td><asp:TextBox ID="CH2" runat="server" MaxLength="200" Width="400" /></td></tr>
<tr><td>文章分类：</td><td><asp:DropDownList ID="classroot" runat="server" DataTextField="YX_ClassName" DataValueField="YX_ID" /></td></tr>
<tr><td>文章内容：</td><td><textarea name="content1" cols="80" rows="12"></textarea></td></tr>
<tr><td>属性：</td><td><asp:CheckBox ID="CheckBox1" runat="server" Text="已审核" /> <asp:CheckBox ID="CH14" runat="server" Text="推荐" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" Width="100%" CellPadding="3">
<Columns>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_NewsTitle" HeaderText="标题" />
<asp:BoundColumn DataField="YX_ClassName" HeaderText="分类" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# Ret_stat(Convert.ToInt32(Eval("YX_NewsSH")), "审") %> <%# Ret_stat(Convert.ToInt32(Eval("YX_Stat1")), "荐") %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_Addtime" HeaderText="时间" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="YX_News.aspx?YX_FS=Del&amp;ChannelID=<%# ChannelID %>&amp;YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定删除？')">删除</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</asp:Panel>
</form>
</body>
</html>
