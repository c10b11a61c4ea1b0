<%@ Page Language="C#" Inherits="Admin_news_YX_NewsClass" %>
<%@ Register Src="../YX_NewsList.ascx" TagName="YX_NewsList" TagPrefix="uc1" %>
<html>
<head runat="server"><title>添加新闻分类</title></head>
<body>
<form id="form1" runat="server">
<table border="0" cellpadding="3" cellspacing="1" width="100%">
<tr><td colspan="2"><b>添加新闻分类</b>　<a href="YX_AdminNewsClass.aspx">管理新闻分类</a></td></tr>
<tr><td width="120">分类名称：</td><td><asp:TextBox ID="ClassName" runat="server" MaxLength="50" /></td></tr>
<tr><td>所属分类：</td><td><uc1:YX_NewsList ID="YX_NewsList1" runat="server" /></td></tr>
<tr><td>关键字：</td><td><asp:TextBox ID="Keys_Words" runat="server" MaxLength="100" /></td></tr>
<tr><td>分类说明：</td><td><textarea name="content1" cols="60" rows="6"></textarea></td></tr>
<tr><td>单页：</td><td><asp:CheckBox ID="CheckBox1" runat="server" Text="作为单页" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
