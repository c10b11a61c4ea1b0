<%@ Page Language="C#" AutoEventWireup="false" Inherits="RALTAFEN.Pages._PinLun" %>
<html>
<head><title>文章评论</title></head>
<body>
<h3>文章评论</h3>
<p><a href="index.aspx">返回文章首页</a></p>
</body>
</html>
