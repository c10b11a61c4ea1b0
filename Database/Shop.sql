-- 网上商城数据库（SQL Server）。每批语句以 GO 分隔。

-- 网站设置（一行）
create table YX_WebInfo (
    YX_ID int identity(1,1) primary key,
    YX_WebName nvarchar(100),
    YX_WebUrl nvarchar(200),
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
-- 后台左侧菜单：模板的频道
create procedure GetMentList
    @TempID int
as
    select * from YX_Channel where YX_TempID=@TempID order by YX_ID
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
