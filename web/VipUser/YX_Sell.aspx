<%@ Page Language="C#" Inherits="VipUser_YX_Sell" %>
<html>
<head><title>我要卖</title></head>
<body>
<h3>我要卖：选择出售方式</h3>
<p><a href="YX_sell_type.aspx?cSellType=1">一口价</a>：以固定价格出售</p>
<p><a href="YX_sell_type.aspx?cSellType=2">拍卖</a>：买家出价竞买，结束时出价最高者得</p>
</body>
</html>
