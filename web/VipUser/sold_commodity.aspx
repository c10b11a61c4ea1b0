<%@ Page Language="C#" Inherits="VipUser_sold_commodity" %>
<%@ Register Src="../Check_user.ascx" TagName="Check_user" TagPrefix="uc1" %>
<%@ Register Assembly="Shop" Namespace="Standny.WebControls" TagPrefix="sw" %>
<html>
<head><title>已卖出的商品</title></head>
<body>
<uc1:Check_user ID="top_vip1" runat="server" />
<h3>已卖出的商品</h3>
<p><a href="sold_commodity.aspx">全部</a> | <a id="sellLink3" href="?start=1">等待买家付款</a> | <a id="sellLink4" href="?start=2">等待卖家发货</a> |
<a id="sellLink5" href="?start=3">等待买家确认</a> | <a id="sellLink6" href="?start=4">买家退款或发货</a></p>
<form id="form1" runat="server">
<p>商品名称：<input type="text" name="sTitle" />
成交时间：从 <%= fr_year() %> 年 <select name="fr_month"><option value="0">-</option><% for (int m = 1; m <= 12; m++) { %><option value="<%= m %>"><%= m %></option><% } %></select> 月
<select name="fr_day"><option value="0">-</option><% for (int d = 1; d <= 31; d++) { %><option value="<%= d %>"><%= d %></option><% } %></select> 日
到 <%= fr_year2() %> 年 <select name="to_month"><option value="0">-</option><% for (int m = 1; m <= 12; m++) { %><option value="<%= m %>"><%= m %></option><% } %></select> 月
<select name="to_day"><option value="0">-</option><% for (int d = 1; d <= 31; d++) { %><option value="<%= d %>"><%= d %></option><% } %></select> 日
<asp:Button ID="Button2" runat="server" Text="搜索" OnClick="Button2_Click1" /></p>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="YX_ID" HeaderText="订单" />
<asp:TemplateColumn HeaderText="商品名称"><ItemTemplate><a href="../showproduct.aspx?yx_mid=<%# Eval("YX_Proid") %>"><%# Eval("YX_ProName") %></a></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_reuserid" HeaderText="买家" />
<asp:BoundColumn DataField="YX_SumPrice" HeaderText="金额(元)" DataFormatString="{0:0.00}" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# YX_OrderStart(Convert.ToInt32(Eval("YX_OrderStart"))) %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_OrderDate" HeaderText="成交时间" />
</Columns>
</asp:DataGrid>
<sw:WebPager ID="WebPager1" runat="server" PageSize="10" OnPageChanged="WebPager1_PageChanged" />
</form>
<% startztdd(); %>
<p><a href="selling_commodity.aspx">出售中的商品</a> | <a href="bought_commodity.aspx">已买到的商品</a></p>
</body>
</html>
