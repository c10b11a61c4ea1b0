<%@ Page Language="C#" Inherits="Admin_YX_Product_YX_UDClass" %>
<html>
<head runat="server"><title></title></head>
<body></body>
</html>
