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
-- 新闻；YX_NewsSH=1 为已审核，YX_SH 为批量审核所设的标记，YX_Stat1/2/3 为推荐、热点、头条，YX_ShowPic=1 为图片新闻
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
    YX_SH int default 0,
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
-- 文章频道的文章；YX_NewsSH=1 为已审核，default_html=1 为已生成静态页
create table YX_CMSArticle (
    YX_ID int identity(1,1) primary key,
    YX_NewsTitle nvarchar(200),
    YX_Content ntext,
    YX_Addtime datetime default getdate(),
    YX_ViewNum int default 0,
    YX_NewsClass int default 0,
    YX_ChannelID int default 0,
    YX_NewsSH int default 0,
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
-- 模板；YX_SkinDir 为皮肤目录（相对网站根，以 / 结尾），替换 {$Hope_Skin$}
create table YX_Template (
    YX_ID int identity(1,1) primary key,
    YX_TempName nvarchar(50),
    YX_SkinDir nvarchar(100)
)
GO
-- 页面模板：频道 YX_ChannelID 在模板 YX_TempID 中名为 YX_ModelName 的页面
create table YX_SitModel (
    YX_ID int identity(1,1) primary key,
    YX_TempID int default 1,
    YX_ChannelID int default 0,
    YX_ModelName nvarchar(50),
    YX_ModelContent ntext
)
GO
-- 自定义标签：{$YX_TagName$} 换成 YX_TagContent
create table YX_UserTag (
    YX_ID int identity(1,1) primary key,
    YX_TagName nvarchar(50),
    YX_TagContent ntext
)
GO
-- HTML 模块：{$YX_ModuleName$} 换成 YX_ModuleContent
create table YX_Module (
    YX_ID int identity(1,1) primary key,
    YX_ModuleName nvarchar(50),
    YX_ModuleContent ntext
)
GO
insert into YX_Template (YX_TempName, YX_SkinDir) values (N'默认模板', N'Skin/Default/')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 1, N'Default',
N'<html><head><meta charset="utf-8"><title>{$Hope_Title$}</title><link href="{$Hope_SitUrl$}{$Hope_Skin$}style.css" rel="stylesheet" type="text/css"></head><body><h1>{$Hope_Title$}</h1></body></html>')
GO
insert into YX_SitModel (YX_TempID, YX_ChannelID, YX_ModelName, YX_ModelContent) values (1, 2, N'ArticleContent',
N'<html><head><meta charset="utf-8"><title>{$News_title$} - {$Hope_Title$}</title><link href="{$Hope_SitUrl$}{$Hope_Skin$}style.css" rel="stylesheet" type="text/css"></head><body><h1>{$News_title$}</h1><p>{$News_newtitle$} {$News_Addtime$} 阅读：{$News_ReadNums$}</p><div>{$News_Content$}</div><p>{$Show_PrvTitle$}</p><p>{$Show_NextTitle$}</p></body></html>')
GO
