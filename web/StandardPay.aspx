<%@ Page Language="C#" Inherits="StandardPay" %>
<html>
<head><title>支付</title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
