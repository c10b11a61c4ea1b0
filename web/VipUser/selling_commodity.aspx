<%@ Page Language="C#" Inherits="VipUser_selling_commodity" %>
<%@ Register Src="../Check_user.ascx" TagName="Check_user" TagPrefix="uc1" %>
<%@ Register Assembly="Shop" Namespace="Standny.WebControls" TagPrefix="sw" %>
<html>
<head><title>出售中的商品</title></head>
<body>
<uc1:Check_user ID="top_vip1" runat="server" />
<h3>出售中的商品</h3>
<p>排序：<a href="?iorder=2">最新发布</a> | <a href="?iorder=1">最早发布</a> | <a href="?iorder=4">价格从高到低</a> | <a href="?iorder=3">价格从低到高</a> |
<a href="?iorder=6">浏览多的</a> | <a href="?iorder=8">数量多的</a> | <a href="?Repeat=1">重复发布的商品</a></p>
<form id="form1" runat="server">
<p>商品名称：<input type="text" name="sTitle" /> <input type="submit" value="搜索" /></p>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("yx_id") %>" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="图片"><ItemTemplate><%# dispic(Eval("YX_Spic").ToString()) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="商品名称"><ItemTemplate><a href="../showproduct.aspx?yx_mid=<%# Eval("yx_id") %>"><%# Eval("YX_ProductName") %></a><%# gmfs(Convert.ToInt32(Eval("YX_progmfs"))) %> <%# Eval("yx_comity") %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ProPrice" HeaderText="价格(元)" />
<asp:BoundColumn DataField="YX_KcNum" HeaderText="数量" />
<asp:BoundColumn DataField="YX_ViewNum" HeaderText="浏览" />
<asp:BoundColumn DataField="YX_addtime" HeaderText="发布时间" />
<asp:BoundColumn DataField="YX_Proyxq" HeaderText="有效天数" />
</Columns>
</asp:DataGrid>
<sw:WebPager ID="WebPager1" runat="server" PageSize="10" OnPageChanged="WebPager1_PageChanged" />
<p>选中的商品：
<asp:Button ID="Button1" runat="server" Text="推荐" OnClick="Button1_Click" />
<asp:Button ID="Button5" runat="server" Text="取消推荐" OnClick="Button5_Click" />
<asp:Button ID="Button2" runat="server" Text="下架" OnClick="Button2_Click" />
<input type="hidden" name="del" value="del" /><input type="submit" name="submit22" value="删除" onclick="return confirm('确定删除选中的商品？')" /></p>
</form>
<p><a href="depot_commodity.aspx">仓库中的商品</a> | <a href="sold_commodity.aspx">已卖出的商品</a> | <a href="bought_commodity.aspx">已买到的商品</a> | <a href="YX_Sell.aspx">我要卖</a></p>
</body>
</html>
