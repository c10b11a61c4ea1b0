<%@ Page Language="C#" Inherits="Admin_YX_Product_YX_Facturer" %>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<p><a href="YX_Facturer.aspx?YX_SF=Add">添加厂商</a> | <a href="YX_Facturer.aspx?YX_SF=Admin">管理厂商</a></p>
<asp:Panel ID="Panel1" runat="server">
<table>
<tr><td>厂商名称：</td><td><asp:TextBox ID="YX_fcname" runat="server" MaxLength="50" /></td></tr>
<tr><td>厂商地址：</td><td><asp:TextBox ID="YX_fcaddr" runat="server" MaxLength="50" /></td></tr>
<tr><td>网址：</td><td><asp:TextBox ID="YX_fcurl" runat="server" MaxLength="50" /></td></tr>
<tr><td>联系人：</td><td><asp:TextBox ID="YX_fclxs" runat="server" MaxLength="50" /></td></tr>
<tr><td>联系电话：</td><td><asp:TextBox ID="YX_fctel" runat="server" MaxLength="50" /></td></tr>
<tr><td>邮件：</td><td><asp:TextBox ID="YX_fcemail" runat="server" MaxLength="50" /></td></tr>
<tr><td>推荐：</td><td><asp:CheckBox ID="tj" runat="server" /></td></tr>
<tr><td>备注：</td><td><textarea id="YX_fctxt" runat="server" rows="5" cols="50"></textarea></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" Width="100%">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_Fac_Name" HeaderText="厂商名称" />
<asp:BoundColumn DataField="YX_Fac_Parson" HeaderText="联系人" />
<asp:BoundColumn DataField="YX_Fac_Tel" HeaderText="联系电话" />
<asp:TemplateColumn HeaderText="推荐"><ItemTemplate><%# check_login(Convert.ToInt32(Eval("YX_Tj"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="YX_Edit.aspx?YX_MID=<%# Eval("YX_ID") %>">修改</a>
<a href="YX_Facturer.aspx?Stat=Ok&amp;YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定要删除吗？')">删除</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><asp:Label ID="Label1" runat="server" />　<asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server" Text="首页" />
<asp:HyperLink ID="prev" runat="server" Text="上一页" />
<asp:HyperLink ID="next" runat="server" Text="下一页" />
<asp:HyperLink ID="max" runat="server" Text="尾页" />
转到：<asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" /></p>
<p><asp:Button ID="Button2" runat="server" Text="删除选中的厂商" OnClick="Button2_Click" /></p>
</asp:Panel>
</form>
</body>
</html>
