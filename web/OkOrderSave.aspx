<%@ Page Language="C#" Inherits="OkOrderSave" %>
<html>
<head><title>订单已提交</title></head>
<body>
<h3>订单已提交</h3>
<table>
<tr><td>订单编号：</td><td><%= order %></td></tr>
<tr><td>总金额：</td><td><%= sumprice %>元</td></tr>
<tr><td>运费：</td><td><%= postprice %>元</td></tr>
<tr><td>付款方式：</td><td><%= payment %></td></tr>
<% if (account == null) { %>
<tr><td></td><td><a href="StandardPay.aspx?yx_id=<%= yx_id %>&YX_proID=0">现在去支付</a></td></tr>
<% } else { %>
<tr><td>汇款帐户：</td><td><%= account %></td></tr>
<% } %>
<tr><td></td><td><a href="VipUser/Yx_OrderSearch.aspx?type=1&id=<%= order %>">查看订单</a></td></tr>
</table>
</body>
</html>
