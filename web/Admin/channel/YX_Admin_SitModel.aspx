<%@ Page Language="C#" Inherits="Admin_channel_YX_Admin_SitModel" %>
<html>
<head runat="server"><title>模版管理</title></head>
<body>
<form id="form1" runat="server">
<p><b>模版管理</b></p>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" Width="100%">
<Columns>
<asp:BoundColumn DataField="YX_ModelName" HeaderText="页面" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="YX_Admin_SitModel.aspx?ChannelID=<%# ChannelID %>&amp;YX_MID=<%# Eval("YX_ID") %>">修改</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Panel ID="Panel1" runat="server">
<p>页面：<asp:Label ID="YX_ModelName" runat="server" /></p>
<p><textarea id="YX_ModelContent" runat="server" rows="25" cols="100"></textarea></p>
<p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></p>
</asp:Panel>
</form>
</body>
</html>
