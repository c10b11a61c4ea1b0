<%@ Page Language="C#" Inherits="Admin_YX_Product_YX_prosx" %>
<%@ Register Src="../YX_Class_list.ascx" TagName="Class_list" TagPrefix="uc1" %>
<%@ Register Src="../prosx_list.ascx" TagName="prosx_list" TagPrefix="uc1" %>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<p><a href="YX_prosx.aspx">选择分类</a></p>
<asp:Panel ID="Panel1" runat="server">
<p>商品分类：<uc1:Class_list ID="Class_list1" runat="server" /> <asp:Button ID="Button1" runat="server" Text="管理参数" OnClick="Button1_Click" /></p>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<%= Show_List() %>
<table>
<tr><td>所属参数：</td><td><uc1:prosx_list ID="prosx1" runat="server" /></td></tr>
<tr><td>名称：</td><td><asp:TextBox ID="TextBox1" runat="server" MaxLength="50" /></td></tr>
<tr><td></td><td><asp:Button ID="Button2" runat="server" Text="添加" OnClick="Button2_Click" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
