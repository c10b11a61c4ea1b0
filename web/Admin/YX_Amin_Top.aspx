<%@ Page Language="C#" Inherits="Admin_YX_AdminTop" %>
<html>
<head runat="server"><title>管理中心</title></head>
<body>
<form id="form1" runat="server">
<div>网上商城 管理中心 | <a href="YX_readme.aspx" target="mainFrame">管理首页</a> | <a href="YX_Logout.aspx" target="_top">退出</a></div>
</form>
</body>
</html>
