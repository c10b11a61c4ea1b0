<%@ Page Language="C#" Inherits="Admin_news_YX_AdminNewsClass" %>
<%@ Register Src="../YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc1" %>
<html>
<head id="Head1" runat="server"><title>管理新闻分类</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<asp:Panel ID="Panel2" runat="server">
<p><b>管理新闻分类</b>　<a href="YX_NewsClass.aspx">添加新闻分类</a></p>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" Width="100%" CellPadding="3">
<Columns>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:TemplateColumn HeaderText="分类名称"><ItemTemplate><%# Str_Class(Convert.ToInt32(Eval("YX_ID"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="类型"><ItemTemplate><%# ShowPage(Convert.ToInt32(Eval("YX_PageType"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="YX_UDClass.aspx?Dic=Up&YX_MID=<%# Eval("YX_ID") %>">上移</a>
<a href="YX_UDClass.aspx?Dic=Down&YX_MID=<%# Eval("YX_ID") %>">下移</a>
<a href="YX_EditClaas.aspx?YX_MID=<%# Eval("YX_ID") %>">修改</a>
<a href="YX_AdminNewsClass.aspx?YX_SF=Del&YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定删除该分类及其新闻？')">删除</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</asp:Panel>
</form>
<uc1:Admin_Btm ID="raltafen1" runat="server" />
</body>
</html>
