<%@ Page Language="C#" Inherits="VipUser_buyover_commodity" %>
<%@ Register Src="../Check_user.ascx" TagName="Check_user" TagPrefix="uc1" %>
<%@ Register Assembly="Shop" Namespace="Standny.WebControls" TagPrefix="sw" %>
<html>
<head><title>已结束的竞拍</title></head>
<body>
<uc1:Check_user ID="top_vip1" runat="server" />
<h3>已结束的竞拍（共 <%= tj() %> 次出价）</h3>
<form id="form1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:TemplateColumn HeaderText="商品名称"><ItemTemplate><a href="../showproduct.aspx?yx_mid=<%# Eval("YX_ProID") %>"><%# Eval("YX_ProductName") %></a><%# gmfs(Convert.ToInt32(Eval("YX_Progmfs"))) %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ProPrice" HeaderText="起拍价(元)" />
<asp:BoundColumn DataField="YX_ReUserCj" HeaderText="我的出价(元)" />
<asp:BoundColumn DataField="YX_AddDate" HeaderText="出价时间" />
<asp:BoundColumn DataField="YX_EndDate" HeaderText="结束时间" />
<asp:TemplateColumn HeaderText="剩余天数"><ItemTemplate><%# sj(Eval("YX_Addtime"), Convert.ToInt32(Eval("YX_Proyxq"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="结果"><ItemTemplate><%# YX_OrderStart(Convert.ToInt32(Eval("YX_ProID")), Convert.ToDouble(Eval("YX_ReUserCj")), Convert.ToInt32(Eval("YX_paimaizt"))) %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<sw:WebPager ID="WebPager1" runat="server" PageSize="10" OnPageChanged="WebPager1_PageChanged" />
</form>
<p><a href="bought_commodity.aspx">已买到的商品</a></p>
</body>
</html>
