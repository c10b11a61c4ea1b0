<%@ Page Language="C#" Inherits="Admin_YX_Product_YX_AdminTemp" %>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<p><a href="YX_AdminTemp.aspx?YX_FS=Add">添加风格</a> | <a href="YX_AdminTemp.aspx">管理风格</a></p>
<asp:Panel ID="Panel1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" Width="100%" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:BoundColumn DataField="YX_id" HeaderText="编号" />
<asp:BoundColumn DataField="yx_skinname" HeaderText="风格名称" />
<asp:BoundColumn DataField="yx_skincontent" HeaderText="样式表" />
<asp:TemplateColumn HeaderText="默认"><ItemTemplate><%# SelRank(Convert.ToInt32(Eval("YX_default"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="YX_AdminTemp.aspx?YX_FS=Edit&amp;YX_MID=<%# Eval("YX_id") %>">修改</a>
<a href="YX_AdminTemp.aspx?YX_FS=SZ&amp;YX_MID=<%# Eval("YX_id") %>">设为默认</a>
<a href="YX_AdminTemp.aspx?YX_FS=Del&amp;YX_MID=<%# Eval("YX_id") %>" onclick="return confirm('确定要删除该风格吗？')">删除</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><asp:Label ID="Label1" runat="server" />　<asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server" Text="首页" />
<asp:HyperLink ID="prev" runat="server" Text="上一页" />
<asp:HyperLink ID="next" runat="server" Text="下一页" />
<asp:HyperLink ID="max" runat="server" Text="尾页" />
转到：<asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" /></p>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<table>
<tr><td>风格名称：</td><td><asp:TextBox ID="TextBox1" runat="server" MaxLength="50" /></td></tr>
<tr><td>样式表名：</td><td><asp:TextBox ID="TextBox2" runat="server" /> （procss/ 下的 .css 文件名，不含扩展名）</td></tr>
<tr><td></td><td><asp:HiddenField ID="HiddenField1" runat="server" /><asp:Button ID="botton" runat="server" Text="保存" OnClick="botton_Click" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
