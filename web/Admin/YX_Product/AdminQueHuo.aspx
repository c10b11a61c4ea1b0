<%@ Page Language="C#" Inherits="Admin_YX_Product_AdminQueHuo" %>
<html>
<head><title>缺货登记</title></head>
<body>
<form id="form1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" Width="100%" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="addtime" HeaderText="登记时间" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="AdminQueHuo.aspx?YX_FS=Del&amp;YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定要删除吗？')">删除</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><asp:Label ID="Label1" runat="server" />　<asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server" Text="首页" />
<asp:HyperLink ID="prev" runat="server" Text="上一页" />
<asp:HyperLink ID="next" runat="server" Text="下一页" />
<asp:HyperLink ID="max" runat="server" Text="尾页" />
转到：<asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" /></p>
<p><asp:Button ID="Button1" runat="server" Text="删除选中的登记" OnClick="Button1_Click" OnClientClick="return confirm('确定要删除吗？')" /></p>
</form>
</body>
</html>
