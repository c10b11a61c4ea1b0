<%@ Page Language="C#" Inherits="VipUser_depot_commodity" %>
<%@ Register Src="../Check_user.ascx" TagName="Check_user" TagPrefix="uc1" %>
<%@ Register Assembly="Shop" Namespace="Standny.WebControls" TagPrefix="sw" %>
<html>
<head><title>仓库中的商品</title></head>
<body>
<uc1:Check_user ID="top_vip1" runat="server" />
<h3>仓库中的商品</h3>
<p><a href="depot_commodity.aspx">全部</a> | <a id="top1" href="?iDepotType=1">已过期的</a> | <a id="top2" href="?iDepotType=2">已下架的</a> | <a id="top3" href="?iDepotType=3">已售完的</a></p>
<form id="form1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%" OnEditCommand="dg1_EditCommand" OnCancelCommand="dg1_CancelCommand" OnUpdateCommand="dg1_UpdateCommand" OnSelectedIndexChanged="dg1_SelectedIndexChanged">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="编号"><ItemTemplate><%# Eval("YX_ID") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="图片"><ItemTemplate><%# dispic(Eval("YX_spic").ToString()) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="商品名称"><ItemTemplate><a href="../showproduct.aspx?yx_mid=<%# Eval("YX_ID") %>"><%# Eval("YX_ProductName") %></a><%# gmfs(Convert.ToInt32(Eval("YX_progmfs"))) %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ProPrice" HeaderText="价格(元)" ReadOnly="true" />
<asp:TemplateColumn HeaderText="数量">
<ItemTemplate><%# Eval("YX_KcNum") %></ItemTemplate>
<EditItemTemplate><asp:TextBox ID="TextBox1" runat="server" Columns="5" Text='<%# Eval("YX_KcNum") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:EditCommandColumn EditText="修改数量" UpdateText="保存" CancelText="取消" HeaderText="操作" />
<asp:BoundColumn DataField="YX_addtime" HeaderText="发布时间" ReadOnly="true" />
<asp:BoundColumn DataField="YX_Proyxq" HeaderText="有效天数" ReadOnly="true" />
</Columns>
</asp:DataGrid>
<sw:WebPager ID="WebPager1" runat="server" PageSize="10" OnPageChanged="WebPager1_PageChanged" />
<p>选中的商品：<asp:Button ID="Button2" runat="server" Text="上架" OnClick="Button2_Click" />
<input type="hidden" name="del" value="del" /><input type="submit" name="submitdel" value="删除" onclick="return confirm('确定删除选中的商品？')" /></p>
</form>
<%= skin() %>
<p><a href="selling_commodity.aspx">出售中的商品</a> | <a href="sold_commodity.aspx">已卖出的商品</a> | <a href="YX_Sell.aspx">我要卖</a></p>
</body>
</html>
