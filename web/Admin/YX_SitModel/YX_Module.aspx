<%@ Page Language="C#" Inherits="Admin_YX_SitModel_YX_Module" %>
<html>
<head runat="server"><title>模块管理</title></head>
<body>
<form id="form1" runat="server">
<p><b>模板</b></p>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" Width="100%">
<Columns>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_TempName" HeaderText="模板名称" />
<asp:BoundColumn DataField="YX_SkinDir" HeaderText="皮肤目录" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><%# Ret_Use(Convert.ToInt32(Eval("YX_ID"))) %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><b>添加模板</b></p>
<table>
<tr><td>模板名称：</td><td><asp:TextBox ID="YX_TempName" runat="server" MaxLength="50" /></td></tr>
<tr><td>皮肤目录：</td><td><asp:TextBox ID="YX_SkinDir" runat="server" MaxLength="100" />（如 Skin/Default/）</td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
