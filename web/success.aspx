<%@ Page Language="C#" %>
<html>
<head><title>注册成功</title></head>
<body>
<h3>注册成功</h3>
<p>你已成功注册为本站会员，请<a href="yx_viplogin.aspx">登录</a>。</p>
</body>
</html>
