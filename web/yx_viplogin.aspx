<%@ Page Language="C#" Inherits="yx_viplogin" %>
<html>
<head><title>会员登录</title></head>
<body>
<h3>会员登录</h3>
<form method="post" action="yx_viplogin.aspx?Action=Login">
<table>
<tr><td>用户名：</td><td><input type="text" name="Yx_vipName" maxlength="20"></td></tr>
<tr><td>密码：</td><td><input type="password" name="Yx_vipPwd" maxlength="20"></td></tr>
<tr><td></td><td><input type="submit" value="登录"> <a href="VipUser/VipReg.aspx">注册新会员</a></td></tr>
</table>
</form>
</body>
</html>
