<%@ Page Language="C#" Inherits="Admin_YX_Setstat" %>
<html>
<head runat="server"><title></title></head>
<body></body>
</html>
