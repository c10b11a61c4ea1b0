<%@ Page Language="C#" %>
<html>
<head><meta charset="utf-8" /><title>出错了</title></head>
<body><p>操作错误：没有这个会员或店铺，请返回重试。</p></body>
</html>
