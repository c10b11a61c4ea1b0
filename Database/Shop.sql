-- 网上商城数据库（SQL Server）。每批语句以 GO 分隔。

-- 网站设置（一行）
create table YX_WebInfo (
    YX_ID int identity(1,1) primary key,
    YX_WebName nvarchar(100),
    YX_WebUrl nvarchar(200),
    YX_KeysWord nvarchar(200),
    YX_TempID int default 1,
    YX_Email nvarchar(100),
    YX_Email_Server nvarchar(100),
    YX_Email_User nvarchar(100),
    YX_Email_Pwd nvarchar(100),
    YX_Send int default 0,
    YX_regmail ntext,
    YX_BBSOpen int default 0,
    YX_ArticleNum int default 0,
    YX_ProSH int default 0
)
GO
-- 管理员；YX_Pwd 为密码的 MD5（大写十六进制），YX_Stat=1 为冻结，YX_Diction 为以 | 分隔的权限
create table YX_Manage (
    YX_ID int identity(1,1) primary key,
    YX_AdminUser nvarchar(15),
    YX_Pwd nvarchar(50),
    YX_Stat int default 0,
    YX_Diction ntext,
    YX_Num int default 0,
    YX_LoginTime datetime
)
GO
-- 管理员登录记录
create table YX_LoginInfo (
    YX_ID int identity(1,1) primary key,
    YX_AdminUser nvarchar(15),
    YX_Pwd nvarchar(50),
    YX_LoginTime datetime,
    YX_LoginIP nvarchar(50),
    YX_LoginSuccess int
)
GO
-- 频道；yx_Channelmode=1 为文章频道，YX_ChannelDir 为频道目录
create table YX_Channel (
    YX_ID int identity(1,1) primary key,
    YX_ChannelName nvarchar(50),
    YX_Channelmode int default 0,
    YX_ChannelDir nvarchar(50),
    YX_TempID int default 1
)
GO
-- 后台左侧菜单：频道（各模板共用，@TempID 不限定）
create procedure GetMentList
    @TempID int
as
    select * from YX_Channel order by YX_ID
GO
insert into YX_WebInfo (YX_WebName, YX_WebUrl, YX_TempID, YX_Email, YX_Email_Server, YX_Email_User, YX_Email_Pwd, YX_Send, YX_regmail)
values (N'网上商城', N'http://127.0.0.1:8080/', 1, N'admin@shop.localhost', N'127.0.0.1', N'admin@shop.localhost', N'', 0, N'欢迎注册成为本站会员！')
GO
insert into YX_Manage (YX_AdminUser, YX_Pwd, YX_Stat, YX_Diction, YX_Num)
values (N'admin', N'21232F297A57A5A743894A0E4A801FC3', 0, N'1|1|1|1|1|1|1|1|1|1', 0)
GO
insert into YX_Channel (YX_ChannelName, YX_Channelmode, YX_ChannelDir, YX_TempID) values (N'商城', 0, N'', 1)
GO
insert into YX_Channel (YX_ChannelName, YX_Channelmode, YX_ChannelDir, YX_TempID) values (N'文章', 1, N'Article', 1)
GO
-- 订单；YX_OrderStart：0 未处理，1 已处理（等待买家付款），2 已付款，3 已发货，4 买家已确认，5 交易完成，6 交易关闭。
-- YX_Ok=1 为已确认（已提交）的订单；YX_UserID 为卖家，YX_ReUserID 为买家
create table YX_OrderForm (
    YX_ID int identity(1,1) primary key,
    YX_OrderFormID nvarchar(50),
    YX_OrderUser nvarchar(50),
    YX_OrderDate datetime default getdate(),
    YX_SumPrice money default 0,
    YX_SumWB money default 0,
    YX_OrderStart int default 0,
    YX_Ok int default 0,
    YX_RGoodsUser nvarchar(50),
    YX_RGoodsEmail nvarchar(50),
    YX_RGoodsTel nvarchar(50),
    YX_RGoodsAddr nvarchar(200),
    YX_RGoodsCode nvarchar(50),
    YX_RGoodsFY nvarchar(200),
    YX_DGoodsType nvarchar(50),
    YX_DGoodsPrice float default 0,
    YX_PaymentType nvarchar(50),
    YX_PaymentPrice float default 0,
    YX_SendType int default 0,
    YX_SendTitle nvarchar(50),
    YX_SendContent nvarchar(300),
    YX_ProID int default 0,
    YX_ProName nvarchar(100),
    YX_UserID int default 0,
    YX_ReUserID int default 0,
    YX_SumCount int default 0,
    YX_OrderDis int default 0,
    YX_UserProMoble nvarchar(50)
)
GO
-- 订单中的商品；YX_OrderID 为订单编号 YX_OrderFormID
create table YX_Shoping (
    YX_ID int identity(1,1) primary key,
    YX_OrderID nvarchar(50),
    YX_User nvarchar(50),
    YX_ProBianMa nvarchar(50),
    YX_ProName nvarchar(100),
    YX_ProID int default 0,
    YX_OrderProNum int default 0,
    YX_Price float default 0,
    YX_ShopPrice float default 0,
    YX_OrderAddtime datetime default getdate()
)
GO
-- 配送方式：首重价格 YX_Qdprice，首重 YX_QdWeight，续重单价 YX_XFDW
create table YX_Matches (
    YX_ID int identity(1,1) primary key,
    YX_DowryType nvarchar(50),
    YX_Qdprice float default 0,
    YX_QdWeight float default 0,
    YX_XFDW float default 0,
    YX_Content nvarchar(200)
)
GO
-- 汇款方式（线下付款帐户）
create table YX_Remittance (
    YX_ID int identity(1,1) primary key,
    YX_HKFution nvarchar(50),
    YX_HKContent nvarchar(200),
    YX_Username nvarchar(50),
    YX_ZHao nvarchar(50)
)
GO
-- 在线支付帐户；YX_ID 1、2 为网站的帐户，会员的帐户以 YX_UserID 区分。
-- 支付页按列的位置读取：第 3 列为密钥，第 4 列为商户号，第 7 列为收款帐号，列的顺序不可改
create table YX_Onlinepayment (
    YX_ID int identity(1,1) primary key,
    YX_HankName nvarchar(50),
    YX_HankXX nvarchar(100),
    YX_HankUser nvarchar(50),
    YX_HankOk int default 0,
    YX_UserID int default 0,
    YX_AdiUser nvarchar(100)
)
GO
-- 支付宝接口；按列的位置读取：第 2 列为密钥，第 3 列为合作者身份，列的顺序不可改
create table Yx_Abipay (
    YX_ID int identity(1,1) primary key,
    Yx_Key nvarchar(100),
    Yx_Partner nvarchar(50)
)
GO
-- 会员参数（一行）；YX_UserReg=0 为关闭注册，YX_SenderEmail=1 为发送通知邮件
create table YX_UserParameter (
    YX_ID int identity(1,1) primary key,
    YX_UserReg int default 1,
    YX_UserVer int default 0,
    YX_SenderEmail int default 0
)
GO
insert into YX_Onlinepayment (YX_HankName, YX_HankXX, YX_HankUser, YX_HankOk, YX_UserID, YX_AdiUser) values (N'支付宝', N'', N'', 0, 0, N'')
GO
insert into YX_Onlinepayment (YX_HankName, YX_HankXX, YX_HankUser, YX_HankOk, YX_UserID, YX_AdiUser) values (N'网上银行', N'', N'', 0, 0, N'')
GO
insert into Yx_Abipay (Yx_Key, Yx_Partner) values (N'', N'')
GO
insert into YX_UserParameter (YX_UserReg, YX_UserVer, YX_SenderEmail) values (1, 0, 0)
GO

-- ===== 前台模板（issue 8） =====
-- 模板：每套模板一行，YX_WebInfo.YX_TempID 指向它；YX_SkinDir 为皮肤目录，即标签 {$Hope_Skin$}
create table YX_Template (
    YX_ID int identity(1,1) primary key,
    YX_TempName nvarchar(50),
    YX_SkinDir nvarchar(100)
)
GO
-- 模板页：模板 YX_TempID 中频道 YX_ChannelID（YX_Channel）的页 YX_ModelName。商城的页（ChangeHope_CMS.GetMob）属于
-- yx_Channelmode=0 的频道，文章频道的页属于该频道
create table YX_SitModel (
    YX_ID int identity(1,1) primary key,
    YX_TempID int default 1,
    YX_ChannelID int default 1,
    YX_ModelName nvarchar(50),
    YX_ModelContent ntext
)
GO
-- 自定义标签：模板里的 {$YX_LabelName$} 换成 YX_LabelContent（商城频道的由 ChangeHope_CMS.GetUserTag、文章频道的由 ArticleCMS.GetUserTag 替换）
create table YX_Label (
    YX_ID int identity(1,1) primary key,
    YX_ChannelID int default 1,
    YX_LabelName nvarchar(50),
    YX_LabelContent ntext
)
GO
-- 首页的网站调查：每个选项一行，YX_OkNum 为票数
create table YX_Inves (
    YX_ID int identity(1,1) primary key,
    YX_InvesName nvarchar(100),
    YX_OkNum int default 0
)
GO
insert into YX_Inves (YX_InvesName) values (N'很满意')
GO
insert into YX_Inves (YX_InvesName) values (N'满意')
GO
insert into YX_Inves (YX_InvesName) values (N'一般')
GO
-- 礼品：YX_LpPrie 价格，YX_LpJF 所需积分，YX_LpNum 数量
create table YX_Lp (
    YX_ID int identity(1,1) primary key,
    YX_LpName nvarchar(50),
    YX_LpPic nvarchar(50),
    YX_LpPrie float default 0,
    YX_LpJF float default 0,
    YX_LpNum int default 0,
    YX_LpContent ntext
)
GO
update YX_WebInfo set YX_KeysWord=N'网上商城,购物'
GO
insert into YX_Template (YX_TempName, YX_SkinDir) values (N'默认模板', N'Skin/Default/')
GO
insert into YX_Label (YX_ChannelID, YX_LabelName, YX_LabelContent) values (1, N'Hope_Head', N'<head><title>{$Hope_Title$}</title><meta http-equiv="keywords" content="{$Hope_KeysWord$}"><link href="{$Hope_SitUrl$}{$Hope_Skin$}index.css" type="text/css" rel="stylesheet"></head>')
GO
insert into YX_Label (YX_ChannelID, YX_LabelName, YX_LabelContent) values (1, N'Hope_Top', N'<div id="top"><h1><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a></h1>
<a href="{$Hope_SitUrl$}Default.aspx">首页</a> | <a href="{$Hope_SitUrl$}ProClass.aspx">全部商品</a> | <a href="{$Hope_SitUrl$}LiPin.aspx">礼品</a> | <a href="{$Hope_SitUrl$}HistoryProduct.aspx">最近浏览</a> | <a href="{$Hope_SitUrl$}Help.aspx">帮助中心</a>
<form method="get" action="{$Hope_SitUrl$}SearchKey.aspx">搜索商品：<input type="text" name="key"> <input type="submit" value="搜索"></form></div>')
GO
insert into YX_Label (YX_ChannelID, YX_LabelName, YX_LabelContent) values (1, N'Hope_Foot', N'<div id="foot">{$Hope_Title$} 版权所有</div>')
GO
-- 商城各页的模板（模板 1，商城频道 1）；页内的 {$...$} 为该页自己替换的标签
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 1, N'Default', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div class="side"><h3>商品分类</h3>
{#Hope_ClassList*0#}
<h3>最近浏览</h3>
{#Hope_ShowPro*5,10,1#}
<h3>网站调查</h3>
{#Hope_Inves*1#}
</div>
<div class="main"><h3>最新商品</h3>
{#Hope_ProList*0,12,16,4#}
<h3>最新新闻</h3>
{#Hope_NewsList*0,10,30#}
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 1, N'ProClass2', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div class="side"><h3>商品分类</h3>
{#Hope_ClassList*0#}
</div>
<div class="main">
<h3>商品列表</h3>
{#Hope_ProList*0,20,16,4#}
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 1, N'SearchPage', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div class="side"><h3>商品分类</h3>
{#Hope_ClassList*0#}
</div>
<div class="main">
<h3>搜索结果</h3>
{#Hope_SearchPro*20,16,4#}
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 1, N'LiPin', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div class="side"><h3>商品分类</h3>
{#Hope_ClassList*0#}
</div>
<div class="main">
<h3>礼品</h3>
{#Hope_LiPin*20,20#}
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 1, N'HelpCenter', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div class="side"><h3>商品分类</h3>
{#Hope_ClassList*0#}
</div>
<div class="main">
<h3>帮助中心</h3>
<p><b>如何购物：</b>选好商品放入购物车，填写收货信息，选择付款方式和货运方式即可下单。</p>
<p><b>会员注册：</b>注册成为会员后可以收藏商品、留言和查看自己的订单。</p>
<p><b>付款方式：</b>可以银行汇款，也可以通过支付宝在线支付。</p>
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 1, N'Show_ModeNews', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div class="side"><h3>商品分类</h3>
{#Hope_ClassList*0#}
</div>
<div class="main">
<h3>新闻{$News_UrlName$}</h3>
{#Hope_NewsList*0,20,40#}
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 1, N'ShowProduct', N'<html>
{$Hope_Head$}
<link href="{$Hope_SitUrl$}{$Hope_proskin$}" type="text/css" rel="stylesheet">
<body>
{$Hope_Top$}
<div class="main">
<div>当前位置：<a href="{$Hope_SitUrl$}ProClass.aspx?ClassID={$Hope_Show_ClassID$}">{$Hope_Show_ClassName$}</a> &gt; {$Hope_Show_ProName$}</div>
<img src="{$Hope_Show_ProSPic$}" width="200" height="200">
<h2>{$Hope_Show_ProName$}</h2>
<div><a href="{$Hope_SitUrl$}ShowProduct.aspx?YX_MID={$Hope_Show_ProID$}&Flag=1&Proname={$Hope_Show_ProName$}">收藏此商品</a></div>
<div>商品编号：{$Hope_Show_ProID$} 编码：{$Hope_Show_ProBianMa$} 单位：{$Hope_Show_ProDw$} 重量：{$Hope_Show_ProWht$}</div>
<div>{$YX_Progmfs$}：{$Hope_Show_ProPic$} 元 库存：{$Hope_Show_Prokc$} 成色：{$YX_bx$} 所在地：{$YX_area$} 浏览：{$YX_viewnum$}次</div>
{$YX_xxqk$}
{$YX_Proyfdyf$}
{$strpinpai$}
<ul>{$yx_strxx$}</ul>
<ul>{$yx_strsx$}</ul>
<div>剩余时间：{$yx_sysj$}</div>
{$yx_tgsl$}
<script>function showBuyType(t,s){document.write(s==1?(t==3?"拍卖中":"<a href=\"temp.aspx?Action=add&YX_ProID={$Hope_Show_ProID$}\">放入购物车</a>"):s==2||t==3?"已结束":"已售完");}
function showBuyType2(t,s){showBuyType(t,s);}</script>
{$YX_strgmfspic$}
{$Hope_gmfs$}
{$Hope_yx_zffs$}
<div>{$Hope_Show_Procon$}</div>
<div>{$Hope_Show_ProXXcon$}</div>
{$YX_struserinfo$}
<div>店主：<a href="{$Hope_SitUrl$}showShop.aspx?uin={$Hope_ShopUser$}">{$Hope_ShopUser$}</a></div>
<h3>交易记录</h3>
{$Hope_xxjl$}
<h3>咨询与评论</h3>
{$Hope_Vote$}
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 1, N'showshop', N'<html>
{$Hope_Head$}
<link href="{$Hope_SitUrl$}ShopCss/{$Hope_ShopCssDirName$}.css" type="text/css" rel="stylesheet">
<body>
{$Hope_Top$}
{$Hope_AD$}
<div><a id="Menu1" href="{$Hope_SitUrl$}showShop.aspx?uin={$Hope_ShopUser$}">店铺首页</a> <a id="Menu2" href="{$Hope_SitUrl$}showShop.aspx?uin={$Hope_ShopUser$}&order=1">全部宝贝</a> <a id="Menu3" href="{$Hope_SitUrl$}showShop.aspx?uin={$Hope_ShopUser$}&tj=1">推荐宝贝</a>
<a href="{$Hope_SitUrl$}showShop.aspx?uin={$Hope_ShopUser$}&Action=CollOk&ShopId={$YX_Collection$}&Shopname={$YX_ShopName$}">收藏本店</a></div>
<div class="side"><img src="{$Hope_ShopLogo$}">
<div>掌柜：{$Hope_Tname$}</div><div>联系：{$Hope_ShopQQ$}</div><div>所在地：{$Hope_ShopArea$}</div><div>开店时间：{$Hope_ShopDate$}</div><div>宝贝数：{$Hope_ShopProNum$}</div>
<h3>宝贝分类</h3>{$Hope_ShopProClass$}
<h3>友情链接</h3>{$Hope_ShopLink$}
</div>
<div class="main"><h3>店铺公告</h3>{$Hope_Notice$}
<h3>推荐宝贝</h3>{$Hope_ShopTj$}
<h3>留言</h3>{$Hope_ShopVoteContent$}
{$Hope_ShopVote$}
<script>function checkleavemsg(){var n=document.getElementById("leavemsgarea").value.length;if(n<2||n>250){alert("咨询或评论的字数在2~250之间");return false;}return true;}
function CountWord(o,n){if(o.value.length>n)o.value=o.value.substring(0,n);}
function refreshImg(){document.getElementById("ifrm").src="{$Hope_SitUrl$}include/Image.aspx?"+Math.random();}</script>
</div>
{$Hope_ymclass$}
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 1, N'infouser', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div class="side"><h3>商品分类</h3>
{#Hope_ClassList*0#}
</div>
<div class="main">
<table>
<tr><td>会员：</td><td>{$Hope_ShopUser$}</td></tr>
<tr><td>姓名：</td><td>{$Hope_Tname$}</td></tr>
<tr><td>照片：</td><td><img src="{$Hope_userPhoto$}"></td></tr>
<tr><td>QQ：</td><td>{$Hope_ShopQQ$}</td></tr>
<tr><td>所在地：</td><td>{$Hope_ShopArea$}</td></tr>
<tr><td>开店时间：</td><td>{$Hope_ShopDate$}</td></tr>
<tr><td>登录次数：</td><td>{$Hope_userLoginNum$}</td></tr>
<tr><td>最近登录：</td><td>{$Hope_userLoginTime$}</td></tr>
<tr><td>登录IP：</td><td>{$Hope_userLoginIP$}</td></tr>
</table>
{$Hope_ShopContent$}
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 1, N'YX_ProVotere', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div class="side"><h3>商品分类</h3>
{#Hope_ClassList*0#}
</div>
<div class="main">
<h3>{$Hope_SiteUser$} 的商品留言</h3>
{$Hope_ShowWriteVote$}
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 1, N'YX_ShopVotere', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div class="side"><h3>商品分类</h3>
{#Hope_ClassList*0#}
</div>
<div class="main">
<h3>{$Hope_SiteUser$} 的店铺留言</h3>
{$Hope_ShowWriteVote$}
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 1, N'OrderOk', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div>
<h3>确认订单</h3>
<table>
<tr><th>编号</th><th>商品</th><th>价格</th><th>折扣</th><th>实价</th><th>数量</th><th>小计</th></tr>
{$Hope_ShopeCart$}
</table>
<table>
<tr><td>收货人：</td><td>{$Hope_Pro_Shr$}</td></tr>
<tr><td>邮编：</td><td>{$Hope_Pro_Post$}</td></tr>
<tr><td>电子邮件：</td><td>{$Hope_Pro_Email$}</td></tr>
<tr><td>电话：</td><td>{$Hope_Pro_Tel$}</td></tr>
<tr><td>地址：</td><td>{$Hope_Pro_Addr$}</td></tr>
<tr><td>备注：</td><td>{$Hope_Pro_BZ$}</td></tr>
<tr><td>商品金额：</td><td>{$Hope_ProSumPrice$}</td></tr>
<tr><td>付款方式：</td><td>{$Hope_ProFKFS$}</td></tr>
<tr><td>货运方式：</td><td>{$Hope_ProPSFS$}</td></tr>
<tr><td>重量：</td><td>{$Hope_ProWeight$}</td></tr>
<tr><td>总金额：</td><td>{$Hope_ProSumMonye$}</td></tr>
</table>
<form method="post" action="{$Hope_SitUrl$}OrderOk.aspx?flag=SaveOrder"><input type="submit" value="提交订单"></form>
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 1, N'VipReg', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div>
<h3>会员注册</h3>
<form method="post" action="VipReg.aspx?Action=Add">
<table>
<tr><td>用户名：</td><td><input type="text" name="vipname" maxlength="20"></td></tr>
<tr><td>密码：</td><td><input type="password" name="vippassword" maxlength="20"></td></tr>
<tr><td>电子邮件：</td><td><input type="text" name="vipemail" maxlength="50"></td></tr>
<tr><td>QQ：</td><td><input type="text" name="vipqq" maxlength="20"></td></tr>
<tr><td>性别：</td><td><input type="radio" name="vipsex" value="1" checked="checked">男 <input type="radio" name="vipsex" value="0">女</td></tr>
<tr><td>所在地区：</td><td><select name="prov" id="prov"><option value="1">北京</option><option value="2">上海</option><option value="3">广东</option></select> <select name="city" id="city"><option value="4">东城区</option><option value="5">浦东新区</option><option value="6">广州</option><option value="7">深圳</option></select></td></tr>
<tr><td></td><td><input type="submit" value="注册"> 已有帐号？<a href="../yx_viplogin.aspx">登录</a></td></tr>
</table>
</form>
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 1, N'Yx_VipInfo', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div>
<h3>会员资料</h3>
<form method="post" action="Yx_VipInfo.aspx?Action=Update">
<table>
<tr><td>真实姓名：</td><td><input type="text" name="viprealname" value="{$Hope_UserTName$}"></td></tr>
<tr><td>性别：</td><td>{$Hope_UserSex$}</td></tr>
<tr><td>生日：</td><td><input type="text" name="vipborn" value="{$Hope_UserBirthday$}"></td></tr>
<tr><td>电子邮件：</td><td><input type="text" name="vipemail" value="{$Hope_UserEmail$}"></td></tr>
<tr><td>网站：</td><td><input type="text" name="viphome" value="{$Hope_UserWebSit$}"></td></tr>
<tr><td>QQ：</td><td><input type="text" name="vipqq" value="{$Hope_UserQQ$}"></td></tr>
<tr><td>MSN：</td><td><input type="text" name="vipmsn" value="{$Hope_UserMSN$}"></td></tr>
<tr><td>电话：</td><td><input type="text" name="dq" size="5" value="{$Hope_Userdq$}">-<input type="text" name="viptel" value="{$Hope_UserTel$}"></td></tr>
<tr><td>手机：</td><td><input type="text" name="vipmobile" value="{$Hope_UserMovePhoto$}"></td></tr>
<tr><td>地区：</td><td><select name="prov" id="prov"><option value="1">北京</option><option value="2">上海</option><option value="3">广东</option></select> <select name="city" id="city"><option value="4">东城区</option><option value="5">浦东新区</option><option value="6">广州</option><option value="7">深圳</option></select>
<script>document.getElementById("prov").value="{$prov$}";document.getElementById("city").value="{$city$}";</script></td></tr>
<tr><td>邮编：</td><td><input type="text" name="vippost" value="{$Hope_UserPost$}"></td></tr>
<tr><td>密码问题：</td><td><input type="text" name="vipquestion" value="{$Hope_UserQuestion$}"></td></tr>
<tr><td>密码答案：</td><td><input type="text" name="vipanswer" value="{$Hope_UserAnswer$}"></td></tr>
<tr><td></td><td><input type="submit" value="修改"> <a href="Managevip_index.aspx">会员中心</a></td></tr>
</table>
</form>
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 1, N'Yx_OrderSearch', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div>
<h3>订单详情</h3>
<table>
<tr><td>订单号：</td><td>{$Hope_SiteUserOrderID$}</td></tr>
<tr><td>下单时间：</td><td>{$Hope_SiteUserOrderIDTime$}</td></tr>
<tr><td>会员：</td><td>{$Hope_SiteUser$}</td></tr>
<tr><td>收货人：</td><td>{$Hope_SiteProSHR$}</td></tr>
<tr><td>电子邮件：</td><td>{$Hope_SiteProShrEmail$}</td></tr>
<tr><td>电话：</td><td>{$Hope_SiteProShrTel$}</td></tr>
<tr><td>地址：</td><td>{$Hope_SiteProAddr$}</td></tr>
<tr><td>邮编：</td><td>{$Hope_SiteProCode$}</td></tr>
<tr><td>附言：</td><td>{$Hope_SiteProVoit$}</td></tr>
<tr><td>金额：</td><td>{$Hope_SiteProMany$}</td></tr>
</table>
{$Hope_SiteOrderPro$}
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 1, N'Pay_state_info', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div>
<h3>订单付款</h3>
{$YX_OrderInfo$}
<table>{$YX_czts$}</table>
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 1, N'Managevip_index', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div>
<h3>会员中心</h3>
<ul>
<li><a href="Yx_VipInfo.aspx">修改会员资料</a></li>
<li><a href="../userDetail.aspx">个人详细资料与照片</a></li>
<li><a href="../Default.aspx?Flag=LoginOut">退出登录</a></li>
</ul>
</div>
{$Hope_Foot$}
</body></html>')
GO
-- 文章频道 2 的各页模板（ArticleCMS 的页）
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 2, N'index', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div>
{$Article_Nav$}
<h3>文章分类</h3>
{#Hope_ArticleClass*0#}
<h3>最新文章</h3>
{#Hope_ArticleList*0,10,30#}
<h3>推荐文章</h3>
{#Hope_ArticleTj*5,30#}
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 2, N'ArticleList', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div>
{$Article_Nav$}
<h3>文章列表{$News_UrlName$}</h3>
{#Hope_ArticleList*0,20,30#}
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 2, N'ArticleContent', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div>
{$Article_Nav$}
<h2>{$News_title$}</h2>
<div>{$News_newtitle$} 发布时间：{$News_Addtime$} 阅读：{$News_ReadNums$}次</div>
<div>{$News_Content$}</div>
<div>{$Show_PrvTitle$}　{$Show_NextTitle$}</div>
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 2, N'ArticleTj', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div>
{$Article_Nav$}
<h3>推荐文章</h3>
{#Hope_ArticleTj*20,30#}
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 2, N'Search', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div>
{$Article_Nav$}
<h3>文章搜索</h3>
{#Hope_ArticleSearch*20,30#}
</div>
{$Hope_Foot$}
</body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 2, N'ArticleSM', N'<html>
{$Hope_Head$}
<body>
{$Hope_Top$}
<div>
{$Article_Nav$}
<h3>网站说明</h3>
<p>{$Hope_Title$}的文章频道：按分类浏览文章，看推荐文章，或按标题搜索文章。</p>
</div>
{$Hope_Foot$}
</body></html>')
GO

-- 商品分类树：YX_ParentPath 为祖先路径（一级分类为 '0'，其子分类为 '0,父编号'），YX_DePath 为深度，
-- YX_RootID 为所属一级分类，YX_Child 为直接子分类数，YX_OrderID 为整棵树按先序排列的序号，
-- YX_PrevID/YX_NextID 为同级的前后分类；yx_paientcsid 为沿用其商品参数的分类编号
create table YX_ProductClass (
    YX_ID int identity(1,1) primary key,
    YX_ClassName nvarchar(50),
    YX_KeysWord nvarchar(200),
    YX_ClassTxt nvarchar(200),
    yx_paientcsid nvarchar(50) default '',
    YX_ParentID int default 0,
    YX_ParentPath nvarchar(200) default '0',
    YX_DePath int default 0,
    YX_RootID int default 0,
    YX_Child int default 0,
    YX_OrderID int default 0,
    YX_PrevID int default 0,
    YX_NextID int default 0
)
GO
-- 品牌；YX_ClassID 为以逗号分隔的所属分类编号
create table YX_PinPai (
    YX_ID int identity(1,1) primary key,
    YX_PinPaiName nvarchar(50),
    YX_ClassID nvarchar(200) default '',
    YX_pinpaipic nvarchar(200) default '',
    YX_panpaitj int default 0,
    YX_panpaicontent ntext
)
GO
-- 厂商（YX_Edit 按列序读取：1-7 为文字，8 为推荐）
create table YX_Factory (
    YX_ID int identity(1,1) primary key,
    YX_Fac_Name nvarchar(50),
    YX_Fac_Addr nvarchar(50),
    YX_Fac_Url nvarchar(50),
    YX_Fac_Parson nvarchar(50),
    YX_Fac_Tel nvarchar(50),
    YX_Fac_Email nvarchar(50),
    YX_Txt nvarchar(500),
    YX_Tj int default 0
)
GO
-- 商品自定义字段：zdname 为类型名称，zd1..zd10 为字段名称；编号 1 为默认类型
create table YX_Product_ziduan (
    YX_ID int identity(1,1) primary key,
    zdname nvarchar(200),
    zd1 nvarchar(200), zd2 nvarchar(200), zd3 nvarchar(200), zd4 nvarchar(200), zd5 nvarchar(200),
    zd6 nvarchar(200), zd7 nvarchar(200), zd8 nvarchar(200), zd9 nvarchar(200), zd10 nvarchar(200)
)
GO
-- 商品参数：YX_ParentID=0 为某分类（YX_ClassID）下的参数名称，其下为参数值；YX_Check=1 为多选
create table YX_prosx (
    YX_ID int identity(1,1) primary key,
    YX_ClassID int default 0,
    YX_ParentID int default 0,
    YX_Name nvarchar(50),
    YX_Check int default 0
)
GO
-- 地区：YX_parentid=0 为省，其下为市
create table YX_Area (
    YX_ID int identity(1,1) primary key,
    YX_areaname nvarchar(50),
    YX_parentid int default 0
)
GO
-- 商品。YX_Veri=1 上架；YX_Sm 代销（首页）、YX_TPrice 特价、YX_Tj 推荐、YX_display 显示（1 是）；YX_KcNum 库存，
-- YX_XSNum 已售；YX_ProDZ 为各会员等级（YX_UserRank 按编号顺序）的价格，以逗号分隔；zdname1..10/zdvalue1..10 为自定义字段；
-- 会员发布的商品：YX_UserId 会员，YX_zt=1 在仓库中，YX_Progmfs=1 拍卖（YX_paimaizt=1 拍卖已结束），YX_Proyxq 有效天数，
-- YX_Comity='团购' 与 YX_num 团购数量；其余各列见商品类 ChangHope_Product 的属性说明
create table YX_Product (
    YX_ID int identity(1,1) primary key,
    YX_ProductName nvarchar(200),
    YX_Class int default 0,
    YX_PinPai int default 0,
    YX_UserId int default 0,
    YX_shopclassid int default 0,
    YX_BMa nvarchar(50),
    YX_ProPrice float default 0,
    YX_Veri int default 0,
    YX_Sm int default 0,
    YX_TPrice int default 0,
    YX_Tj int default 0,
    YX_display int default 0,
    YX_KcNum int default 0,
    YX_XSNum int default 0,
    YX_ViewNum int default 0,
    YX_ProWeight float default 0,
    YX_Spic nvarchar(200) default '',
    yx_jyfs int default 0,
    YX_zt int default 0,
    YX_sptj int default 0,
    YX_Progmfs int default 0,
    YX_Proyxq int default 0,
    YX_Comity nvarchar(50),
    YX_Addtime datetime default getdate(),
    YX_KeysWords nvarchar(200) default '',
    YX_Bpic nvarchar(200) default '',
    YX_ProCon ntext,
    YX_ProXXCon ntext,
    YX_ProDw nvarchar(20) default '',
    YX_YnDs int default 0,
    YX_YnNum int default 0,
    YX_StarNum int default 0,
    YX_ProDZ nvarchar(200) default '',
    YX_JF int default 0,
    YX_Prosxid nvarchar(200) default '',
    YX_proskin int default 0,
    YX_Prosf int default 0,
    YX_Procs int default 0,
    YX_Proyb int default 0,
    YX_Probx int default 0,
    YX_Prohp int default 0,
    YX_Proyfdyf int default 0,
    YX_Propy float default 0,
    YX_Prokd float default 0,
    YX_Progmcount int default 0,
    YX_Projjpd float default 0,
    YX_num int default 0,
    YX_paimaizt int default 0,
    zdname1 nvarchar(200), zdname2 nvarchar(200), zdname3 nvarchar(200), zdname4 nvarchar(200), zdname5 nvarchar(200),
    zdname6 nvarchar(200), zdname7 nvarchar(200), zdname8 nvarchar(200), zdname9 nvarchar(200), zdname10 nvarchar(200),
    zdvalue1 nvarchar(200), zdvalue2 nvarchar(200), zdvalue3 nvarchar(200), zdvalue4 nvarchar(200), zdvalue5 nvarchar(200),
    zdvalue6 nvarchar(200), zdvalue7 nvarchar(200), zdvalue8 nvarchar(200), zdvalue9 nvarchar(200), zdvalue10 nvarchar(200)
)
GO
insert into YX_Product_ziduan (zdname) values (N'默认类型')
GO
-- 新闻分类树：YX_OrderID 为整棵树先序的全局序号，YX_RootID 为所属一级分类，YX_ParentPath 为 "0,祖先,...,父"，
-- YX_DePath 为层次（一级为 0），YX_Child 为直接子分类数，YX_PrevID/YX_NextID 为同级的上一个/下一个；YX_PageType=1 为单页
create table YX_NewsClass (
    YX_ID int identity(1,1) primary key,
    YX_ClassName nvarchar(50),
    YX_KeysWord nvarchar(100),
    YX_ClassTxt ntext,
    YX_PageType int default 0,
    YX_ParentID int default 0,
    YX_RootID int default 0,
    YX_OrderID int default 0,
    YX_DePath int default 0,
    YX_ParentPath nvarchar(200) default '0',
    YX_Child int default 0,
    YX_PrevID int default 0,
    YX_NextID int default 0
)
GO
-- 新闻；YX_NewsSH=1 为已审核，YX_Stat1/2/3 为推荐、热点、头条，YX_ShowPic=1 为图片新闻
create table YX_News (
    YX_ID int identity(1,1) primary key,
    YX_NewsTitle nvarchar(200),
    YX_NewsClass int default 0,
    YX_Content ntext,
    YX_PicUrl nvarchar(200),
    YX_ShowPic int default 0,
    YX_Stat1 int default 0,
    YX_Stat2 int default 0,
    YX_Stat3 int default 0,
    YX_NewsSH int default 0,
    YX_ViewNum int default 0,
    YX_Addtime datetime default getdate()
)
GO
-- 文章频道的分类；YX_ChannelClass 为所属频道 YX_Channel.YX_ID
create table YX_Article_CMSClass (
    YX_ID int identity(1,1) primary key,
    YX_ClassName nvarchar(50),
    YX_ChannelClass int default 0
)
GO
-- 文章频道的文章；YX_NewsSH=1 为已审核，YX_Stat1=1 为推荐（频道的推荐文章），default_html=1 为已生成静态页
create table YX_CMSArticle (
    YX_ID int identity(1,1) primary key,
    YX_NewsTitle nvarchar(200),
    YX_Content ntext,
    YX_Addtime datetime default getdate(),
    YX_ViewNum int default 0,
    YX_NewsClass int default 0,
    YX_ChannelID int default 0,
    YX_NewsSH int default 0,
    YX_Stat1 int default 0,
    default_html int default 0
)
GO
-- 商品评论及管理员的回复
create table Yx_PingLun (
    YX_ID int identity(1,1) primary key,
    Yx_ProName nvarchar(200),
    Yx_Content ntext,
    Yx_Reply ntext
)
GO

-- ===== 购物车、订单与支付（issue 10） =====
-- 配送方式的初始两行：支付页与订单付款页把编号 2 当作快递（EMS），其余为平邮
insert into YX_Matches (YX_DowryType, YX_Qdprice, YX_QdWeight, YX_XFDW, YX_Content) values (N'平邮', 10, 1, 5, N'首重 1 公斤 10 元，续重每公斤 5 元')
GO
insert into YX_Matches (YX_DowryType, YX_Qdprice, YX_QdWeight, YX_XFDW, YX_Content) values (N'快递（EMS）', 20, 1, 10, N'首重 1 公斤 20 元，续重每公斤 10 元')
GO

-- ===== 会员（issue 12） =====
-- 会员；YX_UserPassWd 为密码（清除非法字符后）的 MD5（大写十六进制）；YX_Area 为“省编号,市编号”（YX_Area 的 YX_ID），
-- YX_UserTel 为“区号-号码”；yx_sf、yx_cs 为个人资料页的省、市编号；YX_UserSex 1 男 0 女；
-- YX_Authentication 0 未认证 1 已认证 2 待认证；YX_SHE 为注册时的会员参数 YX_UserVer
create table YX_UserInfo (
    YX_UserID int identity(1,1) primary key,
    YX_User nvarchar(50),
    YX_UserPassWd nvarchar(50),
    YX_UserEmail nvarchar(100),
    YX_Area nvarchar(50) default ',',
    YX_UserQQ nvarchar(20),
    YX_SHE int default 0,
    YX_UserTname nvarchar(50),
    YX_UserSex int default 1,
    YX_UserBrithday nvarchar(50),
    YX_UserHttp nvarchar(200),
    YX_Mobel nvarchar(50),
    YX_UserMSN nvarchar(100),
    YX_UserCode nvarchar(20),
    YX_UserTel nvarchar(50) default '-',
    YX_UserPwdQuestion nvarchar(100),
    YX_UserAnswer nvarchar(100),
    YX_User_icd nvarchar(50),
    photo nvarchar(200),
    YX_ProductEmail nvarchar(100),
    YX_Fax nvarchar(50),
    YX_sf int default 0,
    YX_cs int default 0,
    YX_ProductCode nvarchar(20),
    YX_UserAddr nvarchar(200),
    YX_Authentication int default 0,
    YX_sfzpic nvarchar(200),
    YX_UserRank int default 0,
    YX_Credit int default 0,
    YX_BCredit int default 0,
    YX_LoginNum int default 0,
    YX_LoginTime datetime,
    YX_LoginIP nvarchar(50),
    YX_Regtime datetime default getdate()
)
GO
-- 论坛会员（YX_WebInfo.YX_BBSOpen 开启且 web.config 的 YX_BBSTYPE=1 时注册同步写入）；password 为大写 MD5
create table bbs_user (
    id int identity(1,1) primary key,
    name nvarchar(50),
    password nvarchar(50),
    sex int default 0,
    email nvarchar(100),
    face nvarchar(50),
    roleid int default 0,
    power int default 0,
    experience int default 0,
    lastip nvarchar(50),
    islock int default 0,
    money int default 0,
    lasttime datetime,
    jointime datetime,
    isactivated int default 0
)
GO
-- Discuz!NT 论坛的会员、会员扩展资料和统计（YX_BBSOpen 开启且 YX_BBSTYPE=2 时注册同步写入）；password 为小写 MD5
create table dnt_users (
    uid int identity(1,1) primary key,
    username nvarchar(20),
    password nvarchar(32),
    groupid int default 0,
    regip nvarchar(50),
    oltime int default 0,
    email nvarchar(50),
    sigstatus int default 0,
    pmsound int default 0,
    showemail int default 0,
    newsletter int default 0,
    newpm int default 0,
    newpmcount int default 0,
    onlinestate int default 0
)
GO
create table dnt_userfields (
    uid int primary key
)
GO
create table dnt_statistics (
    totalusers int default 0,
    lastusername nvarchar(20),
    lastuserid int default 0,
    highestonlineusercount int default 0,
    highestonlineusertime datetime
)
GO
insert into dnt_statistics (totalusers, lastusername, lastuserid, highestonlineusercount) values (0, N'', 0, 0)
GO
-- 执行传入的查询语句（会员订单付款页等调用；其他 issue 的页也调用它，合并时只保留一个）
create procedure ShowSql
    @str nvarchar(4000)
as
    exec(@str)
GO

-- 地区的初始数据；会员的 YX_Area 存“省编号,市编号”
insert into YX_Area (YX_AreaName, YX_ParentID) values (N'北京', 0)
GO
insert into YX_Area (YX_AreaName, YX_ParentID) values (N'上海', 0)
GO
insert into YX_Area (YX_AreaName, YX_ParentID) values (N'广东', 0)
GO
insert into YX_Area (YX_AreaName, YX_ParentID) values (N'东城区', 1)
GO
insert into YX_Area (YX_AreaName, YX_ParentID) values (N'浦东新区', 2)
GO
insert into YX_Area (YX_AreaName, YX_ParentID) values (N'广州', 3)
GO
insert into YX_Area (YX_AreaName, YX_ParentID) values (N'深圳', 3)
GO
-- 文章频道 2 的自定义标签（ArticleCMS.GetUserTag）：频道导航与文章搜索
insert into YX_Label (YX_ChannelID, YX_LabelName, YX_LabelContent) values (2, N'Article_Nav', N'<div id="articlenav"><a href="{$Hope_SitUrl$}Article/index.aspx">文章首页</a> | <a href="{$Hope_SitUrl$}Article/ArticleTJ.aspx">推荐文章</a> | <a href="{$Hope_SitUrl$}Article/ArticleSM.aspx">网站说明</a>
<form method="get" action="{$Hope_SitUrl$}Article/Search.aspx">搜索文章：<input type="text" name="key"> <input type="submit" value="搜索"></form></div>')
GO

-- ===== 商品页、店铺页与留言（issue 9） =====
-- 会员的店铺：YX_ShopUserID 为店主（YX_UserInfo.YX_UserID）；YX_ShopTemplate 为店铺模板 YX_ShopTemplate.YX_id；
-- 店铺广告：YX_ADdisplay=1 时显示，YX_ADType 0 为标题 YX_ADtitle、联系方式 YX_ADTel 与横幅文字 YX_banercontent，1 为横幅 YX_banercontent 的 HTML
create table YX_Shop (
    YX_ShopID int identity(1,1) primary key,
    YX_ShopUserID int default 0,
    YX_ShopName nvarchar(50),
    YX_Notice ntext,
    YX_SHOPLogo nvarchar(200) default '',
    YX_ShopContent ntext,
    YX_CreateShopTime datetime default getdate(),
    YX_ShopTemplate int default 1,
    YX_ADdisplay int default 0,
    YX_ADType int default 0,
    YX_ADtitle nvarchar(100) default '',
    YX_ADTel nvarchar(100) default '',
    YX_banercontent ntext
)
GO
-- 店铺模板：店铺页引用样式表 ShopCss/YX_Cssname.css
create table YX_ShopTemplate (
    YX_id int identity(1,1) primary key,
    YX_Cssname nvarchar(50)
)
GO
insert into YX_ShopTemplate (YX_Cssname) values (N'default')
GO
-- 店铺内的商品分类：店主 YX_UserID；商品的 YX_shopclassid 指向它
create table YX_ShopClass (
    YX_ID int identity(1,1) primary key,
    YX_ClassName nvarchar(50),
    YX_UserID int default 0
)
GO
-- 店铺的友情链接：店主 YX_UserID 链接到会员 YX_SetUsername（YX_UserInfo.YX_User）的店铺
create table YX_ShopLink (
    YX_ID int identity(1,1) primary key,
    YX_UserID int default 0,
    YX_SetUsername nvarchar(50)
)
GO
-- 留言：YX_SellUser 卖家（店主），YX_maiuser 留言的会员；YX_voidType=1 为商品留言（YX_ProID 为商品编号），
-- 0 为店铺留言（YX_ProID 为店铺编号 YX_Shop.YX_ShopID）；YX_votetiem 留言时间，YX_hfContent 卖家的回复，YX_VoidhfTime 回复时间
create table YX_Vote (
    YX_ID int identity(1,1) primary key,
    YX_voidType int default 0,
    YX_SellUser int default 0,
    YX_maiuser int default 0,
    YX_ProID int default 0,
    YX_VoteContent ntext,
    YX_votetiem datetime default getdate(),
    YX_hfContent ntext,
    YX_VoidhfTime datetime
)
GO
-- 收藏：YX_CollUser 会员名，YX_CollName 与 YX_CollID 为收藏的商品（YX_TypeClass=0）或店铺（YX_TypeClass=1）的名称与编号
create table YX_Collection (
    YX_ID int identity(1,1) primary key,
    YX_CollUser nvarchar(50),
    YX_CollName nvarchar(200),
    YX_CollID int default 0,
    YX_CollTime datetime default getdate(),
    YX_TypeClass int default 0
)
GO
-- 拍卖商品的出价：YX_ReUserID 出价的会员，YX_ReUserCj 出价；YX_Ok=1 为有效的出价（会员的竞拍列表 YX_jppro 只列有效的）
create table YX_PaiPai (
    YX_ID int identity(1,1) primary key,
    YX_ProID int default 0,
    YX_ReUserID int default 0,
    YX_ReUserCj float default 0,
    YX_AddDate datetime default getdate(),
    YX_Ok int default 1
)
GO
-- 缺货登记（AdminQueHuo 按 addtime 从新到旧列出）
create table QueHuo (
    YX_ID int identity(1,1) primary key,
    addtime datetime default getdate()
)
GO
-- 商品页风格：按列序读取（0 编号，1 名称，2 内容即 procss/ 下的样式表名）；YX_default=1 为默认风格
create table yx_proskin (
    YX_id int identity(1,1) primary key,
    yx_skinname nvarchar(50),
    yx_skincontent nvarchar(200),
    YX_default int default 0
)
GO
-- 店铺页的宝贝分类：店主 @Uid 的店内分类（编号、名称）
create procedure Pro_ShopProClass
    @Uid int
as
    select YX_ID, YX_ClassName from YX_ShopClass where YX_UserID=@Uid order by YX_ID
GO
-- 店铺页的友情链接：店主 @Uid 链接的各店铺（编号、店铺名称、店主会员名 YX_SetUsername）
create procedure Proc_ShopLink
    @Uid int
as
    select YX_ShopLink.YX_ID, YX_Shop.YX_ShopName, YX_ShopLink.YX_SetUsername from YX_ShopLink
        inner join YX_UserInfo on YX_UserInfo.YX_User=YX_ShopLink.YX_SetUsername
        inner join YX_Shop on YX_Shop.YX_ShopUserID=YX_UserInfo.YX_UserID
    where YX_ShopLink.YX_UserID=@Uid order by YX_ShopLink.YX_ID
GO
-- 店铺页的留言：卖家 @Uid 收到的留言，新的在前
create procedure ShowVote
    @Uid int
as
    select * from YX_Vote where YX_SellUser=@Uid order by YX_ID desc
GO
-- ==== 会员等级（商品一节所建；会员一节若也建此表，合并时只留一份）====
-- 会员等级：YX_Zk 为添加商品时该等级价格框的初始值；商品的 YX_ProDZ 按等级编号顺序存各等级的价格
create table YX_UserRank (
    YX_ID int identity(1,1) primary key,
    YX_Rankname nvarchar(50),
    YX_Zk int default 100
)
GO
insert into YX_UserRank (YX_Rankname, YX_Zk) values (N'普通会员', 100)
GO
-- ==== 会员等级完 ====

-- ===== 会员的买卖（issue 13） =====
-- 竞拍的商品：每次出价（YX_PaiPai，YX_ID 为出价编号）连同所拍商品；YX_EndDate 为拍卖结束时间（发布时间加有效天数）
create view YX_jppro as
    select YX_PaiPai.YX_ID, YX_PaiPai.YX_ProID, YX_PaiPai.YX_ReUserID, YX_PaiPai.YX_ReUserCj, YX_PaiPai.YX_AddDate, YX_PaiPai.YX_Ok,
        YX_Product.YX_ProductName, YX_Product.YX_Spic, YX_Product.YX_ProPrice, YX_Product.YX_Progmfs, YX_Product.YX_Proyxq,
        YX_Product.YX_Addtime, YX_Product.YX_paimaizt, YX_Product.YX_UserId,
        dateadd(day, YX_Product.YX_Proyxq, YX_Product.YX_Addtime) as YX_EndDate
    from YX_PaiPai inner join YX_Product on YX_Product.YX_ID=YX_PaiPai.YX_ProID
GO
-- 投诉：YX_UserID 投诉的会员，YX_TsUserID 被投诉的会员，YX_ProID 商品；YX_TsType 类型，YX_TsZt 状态，YX_TsJg 处理结果
create table YX_ts (
    YX_ID int identity(1,1) primary key,
    YX_UserID int default 0,
    YX_ProID int default 0,
    YX_TsUserID int default 0,
    YX_TsContent ntext,
    YX_TsZt int default 0,
    YX_TsType int default 0,
    YX_TsJg ntext,
    YX_TsDate datetime default getdate()
)
GO
