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
-- 商品（各页按名称读写的列；商品类 ChangHope_Product 所用的其余列由商品一节补上）
create table YX_Product (
    YX_ID int identity(1,1) primary key,
    YX_ProductName nvarchar(200),
    YX_Class int default 0,
    YX_PinPai int default 0,
    YX_UserId int default 0,
    YX_shopclassid int default 0,
    YX_Veri int default 0,
    YX_Sm int default 0,
    YX_TPrice int default 0,
    YX_Tj int default 0,
    YX_display int default 0,
    YX_KcNum int default 0,
    YX_XSNum int default 0,
    YX_ViewNum int default 0,
    YX_ProWeight int default 0,
    YX_Spic nvarchar(200) default '',
    yx_jyfs int default 0,
    YX_zt int default 0,
    YX_sptj int default 0
)
GO
insert into YX_Product_ziduan (zdname) values (N'默认类型')
GO
