<%@ Page Language="C#" Inherits="Admin_news_YX_EditNews" %>
<%@ Register Src="../YX_NewsList.ascx" TagName="YX_NewsList" TagPrefix="uc1" %>
<%@ Register Src="../Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc1" %>
<html>
<head id="Head1" runat="server"><title>修改新闻</title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="Panel1" runat="server">
<table border="0" cellpadding="3" cellspacing="1" width="100%">
<tr><td colspan="2"><b>修改新闻</b>　<a href="YX_News.aspx?YX_FS=Admin">管理新闻</a></td></tr>
<tr><td width="120">新闻标题：</td><td><asp:TextBox ID="CH2" runat="server" MaxLength="200" Width="400" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="CH2" ErrorMessage="请填写新闻标题！" Display="Dynamic" /></td></tr>
<tr><td>新闻分类：</td><td><uc1:YX_NewsList ID="news" runat="server" /></td></tr>
<tr><td>属性：</td><td><input id="CH14" type="checkbox" runat="server" />推荐
<input id="CH16" type="checkbox" runat="server" />热点
<input id="CH15" type="checkbox" runat="server" />头条</td></tr>
<tr><td>图片新闻：</td><td><input id="Checkbox2" type="checkbox" runat="server" />是　图片地址：<input id="imgUrl" type="text" runat="server" size="40" /></td></tr>
<tr><td>新闻内容：</td><td><textarea id="content1" runat="server" cols="80" rows="12"></textarea></td></tr>
<tr><td>审核：</td><td><asp:CheckBox ID="CheckBox1" runat="server" Text="已审核" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
</form>
<uc1:Admin_Btm ID="raltafen" runat="server" />
</body>
</html>
