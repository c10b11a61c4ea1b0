<%@ Page Language="C#" Inherits="Admin_YX_readme" %>
<html>
<head runat="server"><title>管理首页</title></head>
<body>
<form id="form1" runat="server">
<div>欢迎使用网上商城管理系统。请从左侧菜单选择要管理的项目。</div>
</form>
</body>
</html>
