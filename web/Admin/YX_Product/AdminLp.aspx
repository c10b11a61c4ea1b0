<%@ Page Language="C#" Inherits="Admin_YX_Product_AdminLp" %>
<html>
<head><title>礼品管理</title></head>
<body>
<form id="form1" runat="server">
<p><a href="AdminLp.aspx?Flag=Add">添加礼品</a> | <a href="AdminLp.aspx">管理礼品</a></p>
<asp:Panel ID="Panel1" runat="server">
<table>
<tr><td>礼品名称：</td><td><asp:TextBox ID="t1" runat="server" MaxLength="50" Width="300" /></td></tr>
<tr><td>礼品图片：</td><td><input type="text" name="imgUrl2" id="imgUrl2" size="40" /><br /><iframe src="YX_Upfile3.aspx" width="400" height="30" frameborder="0" scrolling="no"></iframe></td></tr>
<tr><td>价格：</td><td><asp:TextBox ID="t3" runat="server" Width="80" /> 元</td></tr>
<tr><td>所需积分：</td><td><asp:TextBox ID="t4" runat="server" Width="80" /></td></tr>
<tr><td>数量：</td><td><asp:TextBox ID="t5" runat="server" Width="80" /></td></tr>
<tr><td>礼品介绍：</td><td><textarea name="Content1" rows="8" cols="60"></textarea></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" Width="100%" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_LpName" HeaderText="礼品名称" />
<asp:BoundColumn DataField="YX_LpPrie" HeaderText="价格" />
<asp:BoundColumn DataField="YX_LpJF" HeaderText="所需积分" />
<asp:BoundColumn DataField="YX_LpNum" HeaderText="数量" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="YX_EditLp.aspx?YX_MID=<%# Eval("YX_ID") %>">修改</a>
<a href="AdminLp.aspx?YX_fs=Del&amp;YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定要删除该礼品吗？')">删除</a>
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
</form>
<script type="text/javascript">document.form1 = document.getElementById("form1");</script>
</body>
</html>
