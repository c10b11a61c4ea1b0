<%@ Page Language="C#" Inherits="Admin_news_YX_UDClass" %>
<html>
<head runat="server"><title></title></head>
<body></body>
</html>
