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
