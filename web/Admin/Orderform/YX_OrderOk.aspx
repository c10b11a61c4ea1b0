<%@ Page Language="C#" Inherits="Admin_Orderform_YX_OrderOk" %>
<html>
<head><title>已处理订单</title></head>
<body>
<form id="form1" runat="server">
<table width="100%" cellpadding="3" cellspacing="1">
<tr><td><b>已处理订单</b></td></tr>
<tr><td>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_OrderFormID" HeaderText="订单编号" />
<asp:BoundColumn DataField="YX_OrderUser" HeaderText="订货人" />
<asp:BoundColumn DataField="YX_OrderDate" HeaderText="下单时间" />
<asp:BoundColumn DataField="YX_SumPrice" HeaderText="订单金额(元)" DataFormatString="{0:0.00}" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# setSatet(Convert.ToInt32(Eval("YX_OrderStart"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="YX_OrderForm.aspx?YX_FS=Edit&amp;YX_MID=<%# Eval("YX_ID") %>">处理</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td>
<asp:Label ID="Label1" runat="server" />　<asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server" Text="首页" />
<asp:HyperLink ID="prev" runat="server" Text="上一页" />
<asp:HyperLink ID="next" runat="server" Text="下一页" />
<asp:HyperLink ID="max" runat="server" Text="尾页" />
转到 <asp:DropDownList ID="iPage" runat="server" AutoPostBack="True" OnSelectedIndexChanged="sic" />
</td></tr>
<tr><td>选中的订单：
<asp:DropDownList ID="DropDownList1" runat="server">
<asp:ListItem Value="1">设为未处理</asp:ListItem>
<asp:ListItem Value="2">设为已处理</asp:ListItem>
<asp:ListItem Value="3">删除</asp:ListItem>
</asp:DropDownList>
<asp:Button ID="Button2" runat="server" Text="执行" OnClick="Button2_Click" />
</td></tr>
</table>
</form>
</body>
</html>
