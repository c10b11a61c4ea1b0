<%@ Page Language="C#" Inherits="Admin_news_YX_EditClaas" %>
<html>
<head runat="server"><title>修改新闻分类</title></head>
<body>
<form id="form1" runat="server">
<table border="0" cellpadding="3" cellspacing="1" width="100%">
<tr><td colspan="2"><b>修改新闻分类</b>　<a href="YX_AdminNewsClass.aspx">管理新闻分类</a></td></tr>
<tr><td width="120">分类名称：</td><td><asp:TextBox ID="ClassName" runat="server" MaxLength="50" /></td></tr>
<tr><td>所属分类：</td><td><%# ss() %></td></tr>
<tr><td>关键字：</td><td><asp:TextBox ID="Keys_Words" runat="server" MaxLength="100" /></td></tr>
<tr><td>分类说明：</td><td><textarea id="content1" runat="server" cols="60" rows="6"></textarea></td></tr>
<tr><td>单页：</td><td><asp:CheckBox ID="CheckBox1" runat="server" Text="作为单页" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
