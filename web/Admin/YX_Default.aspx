<%@ Page Language="C#" Inherits="Admin_Default" %>
<html>
<head runat="server"><title></title>
<script type="text/javascript">
function over(o) { o.style.cursor = "pointer"; }
function out(o) { o.style.cursor = "default"; }
function collapse(id) { var e = document.getElementById(id); e.style.display = e.style.display == "none" ? "" : "none"; }
</script>
</head>
<body>
<table width="139" cellpadding="0" cellspacing="0">
<tr><td onmouseover="over(this)" onmouseout="out(this)" onclick="collapse('g_10')"><b>系统管理</b></td></tr>
<tr><td id="g_10"><div>
<p><img src="images/dot.gif" /> <a href="YX_readme.aspx" target="mainFrame">管理首页</a></p>
<p><img src="images/dot.gif" /> <a href="YX_SystemMaster.aspx" target="mainFrame">管理员</a></p>
<p><img src="images/dot.gif" /> <a href="YX_Logout.aspx" target="_top">退出登录</a></p>
</div></td></tr>
<tr><td onmouseover="over(this)" onmouseout="out(this)" onclick="collapse('g_11')"><b>商品分类</b></td></tr>
<tr><td id="g_11"><div>
<p><img src="images/dot.gif" /> 商品分类 <a href="YX_Product/YX_AddClass.aspx" target="mainFrame">添加</a> <a href="YX_Product/YX_AddClass.aspx?YX_SF=Manage" target="mainFrame">管理</a></p>
<p><img src="images/dot.gif" /> 厂商 <a href="YX_Product/YX_Facturer.aspx?YX_SF=Add" target="mainFrame">添加</a> <a href="YX_Product/YX_Facturer.aspx?YX_SF=Admin" target="mainFrame">管理</a></p>
<p><img src="images/dot.gif" /> <a href="YX_Product/addziduan.aspx" target="mainFrame">商品自定义字段</a></p>
</div></td></tr>
<tr><td onmouseover="over(this)" onmouseout="out(this)" onclick="collapse('g_product')"><b>商品管理</b></td></tr>
<tr><td id="g_product"><div>
<p><img src="images/dot.gif" /> 商品 <a href="YX_Product/AddProduct.aspx" target="mainFrame">添加</a> <a href="YX_Product/AddProduct.aspx?YX_FS=Admin" target="mainFrame">管理</a></p>
<p><img src="images/dot.gif" /> <a href="YX_Product/BJ_Product.aspx" target="mainFrame">库存报警</a></p>
<p><img src="images/dot.gif" /> 品牌 <a href="YX_Product/AdminPPai.aspx" target="mainFrame">添加</a> <a href="YX_Product/AdminPPai.aspx?YX_FS=admin" target="mainFrame">管理</a></p>
<p><img src="images/dot.gif" /> <a href="YX_Product/YX_prosx.aspx" target="mainFrame">商品参数</a></p>
<p><img src="images/dot.gif" /> <a href="Yx_Pinglun.aspx" target="mainFrame">商品评论</a></p>
<p><img src="images/dot.gif" /> 礼品 <a href="YX_Product/AdminLp.aspx?Flag=Add" target="mainFrame">添加</a> <a href="YX_Product/AdminLp.aspx" target="mainFrame">管理</a></p>
<p><img src="images/dot.gif" /> <a href="YX_Product/AdminQueHuo.aspx" target="mainFrame">缺货登记</a></p>
<p><img src="images/dot.gif" /> 商品页风格 <a href="YX_Product/YX_AdminTemp.aspx?YX_FS=Add" target="mainFrame">添加</a> <a href="YX_Product/YX_AdminTemp.aspx" target="mainFrame">管理</a></p>
</div></td></tr>
<tr><td onmouseover="over(this)" onmouseout="out(this)" onclick="collapse('g_order')"><b>订单与支付</b></td></tr>
<tr><td id="g_order"><div>
<p><img src="images/dot.gif" /> <a href="Orderform/YX_Orderun.aspx" target="mainFrame">未处理订单</a></p>
<p><img src="images/dot.gif" /> <a href="Orderform/YX_OrderOk.aspx" target="mainFrame">已处理订单</a></p>
<p><img src="images/dot.gif" /> <a href="Orderform/YX_OrderForm.aspx" target="mainFrame">全部订单</a></p>
<p><img src="images/dot.gif" /> <a href="Orderform/Yx_OrderSearch.aspx" target="mainFrame">订单查询</a></p>
<p><img src="images/dot.gif" /> <a href="Orderform/YX_Abipay.aspx" target="mainFrame">支付接口</a></p>
<p><img src="images/dot.gif" /> <a href="Matches/YX_PaymentType.aspx" target="mainFrame">汇款方式</a></p>
<p><img src="images/dot.gif" /> <a href="Matches/YX_Matches.aspx" target="mainFrame">配送方式</a></p>
<p><img src="images/dot.gif" /> <a href="Matches/YX_OnlineHK.aspx" target="mainFrame">在线支付帐户</a></p>
</div></td></tr>
<tr><td onmouseover="over(this)" onmouseout="out(this)" onclick="collapse('g_news')"><b>新闻管理</b></td></tr>
<tr><td id="g_news"><div>
<p><img src="images/dot.gif" /> 新闻分类 <a href="news/YX_NewsClass.aspx" target="mainFrame">添加</a> <a href="news/YX_AdminNewsClass.aspx" target="mainFrame">管理</a></p>
<p><img src="images/dot.gif" /> 新闻 <a href="news/YX_News.aspx" target="mainFrame">添加</a> <a href="news/YX_News.aspx?YX_FS=Admin" target="mainFrame">管理</a></p>
<p><img src="images/dot.gif" /> <a href="YX_SystemHtml.aspx" target="mainFrame">生成静态首页</a></p>
</div></td></tr>
<%= MenList %>
</table>
</body>
</html>
