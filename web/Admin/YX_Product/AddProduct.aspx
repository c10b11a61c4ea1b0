<%@ Page Language="C#" Inherits="Admin_YX_Product_AddProduct" %>
<html>
<head><title>商品管理</title>
<script type="text/javascript">
function load(id) { location.href = "AddProduct.aspx?YX_ID=" + id + "<%= Request["TypeId"] == null ? "" : "&TypeId=" + Request["TypeId"] %>"; }
function search(fla) {
  location.href = "AddProduct.aspx?YX_FS=Admin&YX_fla=" + fla + "&classroot=" + document.getElementById("classroot").value + "&pinpai=" + document.getElementById("pinpai").value;
}
</script>
</head>
<body>
<form id="form1" runat="server">
<p><a href="AddProduct.aspx">添加商品</a> | <a href="AddProduct.aspx?YX_FS=Admin">管理商品</a> | <a href="BJ_Product.aspx">库存报警</a></p>
<asp:Panel ID="Panel1" runat="server">
<p>商品类型：<%= Bindzd() %></p>
<table>
<tr><td>商品名称：</td><td><asp:TextBox ID="CH2" runat="server" Width="300" /></td></tr>
<tr><td>所属分类：</td><td><%= ss() %></td></tr>
<tr><td>所属品牌：</td><td><% binPinPai(); %><asp:DropDownList ID="DropDownList2" runat="server" /></td></tr>
<tr><td>商品编码：</td><td><asp:TextBox ID="CH1" runat="server" /></td></tr>
<tr><td>搜索关键字：</td><td><asp:TextBox ID="CH3" runat="server" Width="300" /></td></tr>
<tr><td>市场价：</td><td><asp:TextBox ID="CH13" runat="server" Width="80" /> 元</td></tr>
<tr><td>会员价格：</td><td><asp:Panel ID="Panel3" runat="server" /></td></tr>
<tr><td>赠送积分：</td><td><asp:TextBox ID="JF" runat="server" Width="80" /></td></tr>
<tr><td>库存数目：</td><td><asp:TextBox ID="CH12" runat="server" Width="80" /></td></tr>
<tr><td>预计补货时间：</td><td><asp:TextBox ID="CH10" runat="server" Width="80" /> 天</td></tr>
<tr><td>推荐级别：</td><td><select name="CH11"><option value="1">★</option><option value="2">★★</option><option value="3" selected="selected">★★★</option><option value="4">★★★★</option><option value="5">★★★★★</option></select></td></tr>
<tr><td>商品重量：</td><td><asp:TextBox ID="CH8" runat="server" Width="80" /> 克</td></tr>
<tr><td>商品单位：</td><td><asp:TextBox ID="CH9" runat="server" Width="80" /></td></tr>
<tr><td>商品属性：</td><td><asp:CheckBox ID="CH14" runat="server" Text="代销商品" /> <asp:CheckBox ID="CH15" runat="server" Text="推荐商品" /> <asp:CheckBox ID="CH16" runat="server" Text="特价商品" /> <asp:CheckBox ID="CH17" runat="server" Text="显示" Checked="true" /></td></tr>
<tr><td>允许代收：</td><td><asp:RadioButton ID="Tr" runat="server" GroupName="YnDs" Text="是" /> <asp:RadioButton ID="Fr" runat="server" GroupName="YnDs" Text="否" Checked="true" /></td></tr>
<tr><td>小图：</td><td><input type="text" name="imgUrl" id="imgUrl" size="40" /><br /><iframe src="YX_Upfile.aspx" width="400" height="30" frameborder="0" scrolling="no"></iframe></td></tr>
<tr><td>大图：</td><td><input type="text" name="imgUrl2" id="imgUrl2" size="40" /><br /><iframe src="YX_Upfile2.aspx" width="400" height="30" frameborder="0" scrolling="no"></iframe></td></tr>
<tr><td>商品简介：</td><td><asp:TextBox ID="CH6" runat="server" TextMode="MultiLine" Rows="8" Columns="60" /></td></tr>
<tr><td colspan="2">自定义字段（字段名称：字段值）</td></tr>
<tr><td><asp:TextBox ID="zdname1" runat="server" Width="100" />：</td><td><asp:TextBox ID="zdvalue1" runat="server" Width="300" /></td></tr>
<tr><td><asp:TextBox ID="zdname2" runat="server" Width="100" />：</td><td><asp:TextBox ID="zdvalue2" runat="server" Width="300" /></td></tr>
<tr><td><asp:TextBox ID="zdname3" runat="server" Width="100" />：</td><td><asp:TextBox ID="zdvalue3" runat="server" Width="300" /></td></tr>
<tr><td><asp:TextBox ID="zdname4" runat="server" Width="100" />：</td><td><asp:TextBox ID="zdvalue4" runat="server" Width="300" /></td></tr>
<tr><td><asp:TextBox ID="zdname5" runat="server" Width="100" />：</td><td><asp:TextBox ID="zdvalue5" runat="server" Width="300" /></td></tr>
<tr><td><asp:TextBox ID="zdname6" runat="server" Width="100" />：</td><td><asp:TextBox ID="zdvalue6" runat="server" Width="300" /></td></tr>
<tr><td><asp:TextBox ID="zdname7" runat="server" Width="100" />：</td><td><asp:TextBox ID="zdvalue7" runat="server" Width="300" /></td></tr>
<tr><td><asp:TextBox ID="zdname8" runat="server" Width="100" />：</td><td><asp:TextBox ID="zdvalue8" runat="server" Width="300" /></td></tr>
<tr><td><asp:TextBox ID="zdname9" runat="server" Width="100" />：</td><td><asp:TextBox ID="zdvalue9" runat="server" Width="300" /></td></tr>
<tr><td><asp:TextBox ID="zdname10" runat="server" Width="100" />：</td><td><asp:TextBox ID="zdvalue10" runat="server" Width="300" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="添加商品" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<p><%= ss1() %> <%= ss2() %>
<input type="button" value="全部" onclick="search(0)" /> <input type="button" value="已下架" onclick="search(1)" /> <input type="button" value="已上架" onclick="search(2)" /></p>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" Width="100%" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_ProductName" HeaderText="商品名称" />
<asp:TemplateColumn HeaderText="分类"><ItemTemplate><%# Ret_name(Convert.ToInt32(Eval("YX_Class"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="品牌"><ItemTemplate><%# Ret_PinPai(Convert.ToInt32(Eval("YX_PinPai"))) %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ProPrice" HeaderText="市场价" />
<asp:BoundColumn DataField="YX_KcNum" HeaderText="库存" />
<asp:TemplateColumn HeaderText="上架"><ItemTemplate><asp:CheckBox ID="Veri" runat="server" Enabled="false" Checked='<%# RetBool(Convert.ToInt32(Eval("YX_Veri"))) %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="状态"><ItemTemplate>
<%# Ret_stat(Convert.ToInt32(Eval("YX_Sm")), "代销") %>
<%# Ret_stat(Convert.ToInt32(Eval("YX_TPrice")), "特价") %>
<%# Ret_stat(Convert.ToInt32(Eval("YX_Tj")), "推荐") %>
</ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="YX_Edit_Pro.aspx?YX_MID=<%# Eval("YX_ID") %>">修改</a>
<a href="Edit_Num.aspx?YX_FS=Admin_KC&amp;YX_MID=<%# Eval("YX_ID") %>">库存</a>
<a href="Edit_Num.aspx?YX_FS=Del&amp;YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定要删除该商品吗？')">删除</a>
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
<asp:ListItem Value="0" Text="上架" />
<asp:ListItem Value="10" Text="下架" />
<asp:ListItem Value="1" Text="删除" />
<asp:ListItem Value="2" Text="设为代销商品" />
<asp:ListItem Value="3" Text="设为自营商品" />
<asp:ListItem Value="4" Text="设为特价商品" />
<asp:ListItem Value="5" Text="设为普通商品" />
<asp:ListItem Value="6" Text="设为推荐商品" />
<asp:ListItem Value="7" Text="设为非推荐商品" />
<asp:ListItem Value="8" Text="删除所有商品" />
<asp:ListItem Value="9" Text="上架所有商品" />
</asp:DropDownList>
<asp:Button ID="Button2" runat="server" Text="执行" OnClick="Button2_Click" OnClientClick="return confirm('确定要执行吗？')" /></p>
</asp:Panel>
</form>
<script type="text/javascript">document.form1 = document.getElementById("form1");</script>
</body>
</html>
