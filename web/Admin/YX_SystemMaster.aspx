<%@ Page Language="C#" Inherits="Admin_YX_SystemMaster" %>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server" action="YX_SystemMaster.aspx">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" Width="100%">
<Columns>
<asp:BoundColumn DataField="YX_AdminUser" HeaderText="管理员" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# Ret_Stat(Convert.ToInt32(Eval("YX_Stat"))) %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_Num" HeaderText="登录次数" />
<asp:BoundColumn DataField="YX_LoginTime" HeaderText="最后登录" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><%# Ret_Link(Convert.ToInt32(Eval("YX_ID")), Convert.ToInt32(Eval("YX_Stat"))) %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table>
<tr><td>管理员名称：</td><td><asp:TextBox ID="YX_AdminUser" runat="server" MaxLength="15" /></td></tr>
<tr><td>密码：</td><td><asp:TextBox ID="YX_Pwd" runat="server" TextMode="Password" MaxLength="50" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="添加管理员" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
