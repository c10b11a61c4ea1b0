<%@ Page Language="C#" Inherits="Alipay_Return" %>
<html>
<head><title>支付结果</title></head>
<body>
<form id="form1" runat="server">
</form>
</body>
</html>
