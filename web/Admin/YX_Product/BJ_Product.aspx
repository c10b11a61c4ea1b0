<%@ Page Language="C#" Inherits="Admin_YX_Product_BJ_Product" %>
<html>
<head><title>库存报警</title></head>
<body>
<form id="form1" runat="server">
<p><a href="AddProduct.aspx">添加商品</a> | <a href="AddProduct.aspx?YX_FS=Admin">管理商品</a> | <a href="BJ_Product.aspx">库存报警</a></p>
<p>库存少于 5 件的商品：</p>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" Width="100%" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_ProductName" HeaderText="商品名称" />
<asp:TemplateColumn HeaderText="分类"><ItemTemplate><%# Ret_name(Convert.ToInt32(Eval("YX_Class"))) %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_KcNum" HeaderText="库存" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate>
<%# Ret_stat(Convert.ToInt32(Eval("YX_Veri")), "上架") %>
<%# Ret_stat(Convert.ToInt32(Eval("YX_TPrice")), "特价") %>
<%# Ret_stat(Convert.ToInt32(Eval("YX_Tj")), "推荐") %>
</ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="YX_Edit_Pro.aspx?YX_MID=<%# Eval("YX_ID") %>">修改</a>
<a href="Edit_Num.aspx?YX_FS=Admin_KC&amp;YX_MID=<%# Eval("YX_ID") %>">库存</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><asp:Label ID="Label1" runat="server" />　<asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server" Text="首页" />
<asp:HyperLink ID="prev" runat="server" Text="上一页" />
<asp:HyperLink ID="next" runat="server" Text="下一页" />
<asp:HyperLink ID="max" runat="server" Text="尾页" />
转到：<asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" /></p>
</form>
</body>
</html>
