<%@ Page Language="C#" Inherits="Admin_YX_Product_Admin_ClassPro" %>
<html>
<head><title>分类商品</title></head>
<body>
<form id="form1" runat="server">
<p>分类：<%= Ret_name(classid) %>　
<a href="Admin_ClassPro.aspx?flag=0&amp;YX_MID=<%= classid %>">全部</a>
<a href="Admin_ClassPro.aspx?flag=1&amp;YX_MID=<%= classid %>">未审核</a>
<a href="Admin_ClassPro.aspx?flag=2&amp;YX_MID=<%= classid %>">已审核</a>　
<a href="YX_AddClass.aspx?YX_SF=Manage">返回分类管理</a></p>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" Width="100%" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_ProductName" HeaderText="商品名称" />
<asp:TemplateColumn HeaderText="分类"><ItemTemplate><%# Ret_name(Convert.ToInt32(Eval("YX_Class"))) %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_KcNum" HeaderText="库存" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate>
<%# Ret_stat(Convert.ToInt32(Eval("YX_Veri")), "审核") %>
<%# Ret_stat(Convert.ToInt32(Eval("YX_Sm")), "首页") %>
<%# Ret_stat(Convert.ToInt32(Eval("YX_TPrice")), "特价") %>
<%# Ret_stat(Convert.ToInt32(Eval("YX_Tj")), "推荐") %>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><asp:Label ID="Label1" runat="server" />　<asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server" Text="首页" />
<asp:HyperLink ID="prev" runat="server" Text="上一页" />
<asp:HyperLink ID="next" runat="server" Text="下一页" />
<asp:HyperLink ID="max" runat="server" Text="尾页" />
转到：<asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" /></p>
<p>选中的商品：<asp:DropDownList ID="DropDownList1" runat="server">
<asp:ListItem Value="0" Text="审核" />
<asp:ListItem Value="10" Text="反审核" />
<asp:ListItem Value="1" Text="删除" />
<asp:ListItem Value="2" Text="加入首页" />
<asp:ListItem Value="3" Text="从首页删除" />
<asp:ListItem Value="4" Text="加入特价" />
<asp:ListItem Value="5" Text="从特价删除" />
<asp:ListItem Value="6" Text="加入推荐" />
<asp:ListItem Value="7" Text="从推荐删除" />
<asp:ListItem Value="8" Text="全部删除" />
<asp:ListItem Value="9" Text="一键审核" />
</asp:DropDownList>
<asp:Button ID="Button2" runat="server" Text="执行" OnClick="Button2_Click" /></p>
</form>
</body>
</html>
