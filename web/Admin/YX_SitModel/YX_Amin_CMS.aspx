<%@ Page Language="C#" Inherits="Admin_YX_SitModel_YX_Amin_CMS" %>
<html>
<head runat="server"><title>自定义标签管理</title></head>
<body>
<form id="form1" runat="server">
<p><b>自定义标签</b>　<a href="YX_Amin_CMS.aspx?YX_FS=Admin&amp;ChannelID=<%= ChannelID %>">添加标签</a></p>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" Width="100%">
<Columns>
<asp:TemplateColumn HeaderText="标签"><ItemTemplate>{$<%# Eval("YX_LabelName") %>$}</ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="YX_Amin_CMS.aspx?ChannelID=<%# ChannelID %>&amp;YX_MID=<%# Eval("YX_ID") %>">修改</a>
<a href="YX_Amin_CMS.aspx?YX_FS=Del&amp;ChannelID=<%# ChannelID %>&amp;YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定删除？')">删除</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table>
<tr><td>标签名称：</td><td><asp:TextBox ID="YX_LabelName" runat="server" MaxLength="50" /></td></tr>
<tr><td>标签内容：</td><td><textarea id="YX_LabelContent" runat="server" rows="12" cols="80"></textarea></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
