<%@ Page Language="C#" Inherits="temp" %>
<html>
<head><title>购物车</title></head>
<body>
<h3>购物车</h3>
<form id="form1" runat="server">
<table border="1" cellspacing="0" cellpadding="3">
<tr><th>编号</th><th>商品</th><th>价格</th><th>折扣</th><th>实价</th><th>数量</th><th>小计</th><th></th></tr>
<%= ChangeHope.ShopCart.Rows() %>
</table>
<input type="submit" name="Edit" value="修改数量"> <a href="Default.aspx">继续购物</a>
</form>
<h3>填写订单</h3>
<form method="post" action="OrderOk.aspx?flag=Add">
<table>
<tr><td>收货人：</td><td><input type="text" name="shr"></td></tr>
<tr><td>邮编：</td><td><input type="text" name="Post"></td></tr>
<tr><td>电子邮件：</td><td><input type="text" name="Email"></td></tr>
<tr><td>电话：</td><td><input type="text" name="Tel"></td></tr>
<tr><td>地址：</td><td><input type="text" name="addr" size="50"></td></tr>
<tr><td>备注：</td><td><textarea name="BZ" rows="3" cols="50"></textarea></td></tr>
<tr><td>付款方式：</td><td><%= ChangeHope.ShopCart.Options("1_rid", "select YX_HKFution,YX_HKFution from YX_Remittance union all select YX_HankName,YX_HankName from YX_Onlinepayment where YX_HankOk=1 and YX_UserID=0") %></td></tr>
<tr><td>货运方式：</td><td><%= ChangeHope.ShopCart.Options("2_rid", "select YX_ID,YX_DowryType from YX_Matches order by YX_ID") %></td></tr>
</table>
<input type="submit" value="下一步">
</form>
</body>
</html>
