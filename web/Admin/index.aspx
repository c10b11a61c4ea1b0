<%@ Page Language="C#" Inherits="Admin_index" %>
<html>
<head><title>管理员登录</title></head>
<body>
<form method="post" action="index.aspx?Flag=Login">
<table align="center">
<tr><td>用户名：</td><td><input type="text" name="username" maxlength="15" /></td></tr>
<tr><td>密　码：</td><td><input type="password" name="password" maxlength="50" /></td></tr>
<tr><td>验证码：</td><td><input type="text" name="code1" maxlength="4" size="6" /> <img src="Image.aspx" alt="验证码" /></td></tr>
<tr><td></td><td><input type="submit" value="登录" /></td></tr>
</table>
</form>
</body>
</html>
