<%@ Page Language="C#" Inherits="Admin_news_YX_News" %>
<%@ Register Src="../NewsClass.ascx" TagName="NewsClass" TagPrefix="uc1" %>
<html>
<head runat="server"><title>新闻管理</title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="Panel1" runat="server">
<table border="0" cellpadding="3" cellspacing="1" width="100%">
<tr><td colspan="2"><b>添加新闻</b>　<a href="YX_News.aspx?YX_FS=Admin">管理新闻</a></td></tr>
<tr><td width="120">新闻标题：</td><td><asp:TextBox ID="CH2" runat="server" MaxLength="200" Width="400" /></td></tr>
<tr><td>新闻分类：</td><td><%= ss() %></td></tr>
<tr><td>属性：</td><td><input id="CH14" type="checkbox" runat="server" />推荐
<input id="CH16" type="checkbox" runat="server" />热点
<input id="CH15" type="checkbox" runat="server" />头条</td></tr>
<tr><td>图片新闻：</td><td><input id="Checkbox2" type="checkbox" runat="server" />是　图片地址：<input id="imgUrl" type="text" runat="server" size="40" /></td></tr>
<tr><td>新闻内容：</td><td><textarea name="content1" cols="80" rows="12"></textarea></td></tr>
<tr><td>审核：</td><td><asp:CheckBox ID="CheckBox1" runat="server" Text="已审核" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<p><b>管理新闻</b>　<a href="YX_News.aspx">添加新闻</a>　
<a href="YX_News.aspx?YX_FS=Admin&YX_fla=0">全部</a> <a href="YX_News.aspx?YX_FS=Admin&YX_fla=1">未审核</a> <a href="YX_News.aspx?YX_FS=Admin&YX_fla=2">已审核</a>　
<uc1:NewsClass ID="NewsClass1" runat="server" /> <asp:Button ID="Button3" runat="server" Text="按分类查看" OnClick="Button3_Click" CausesValidation="false" /></p>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" Width="100%" CellPadding="3" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_NewsTitle" HeaderText="标题" />
<asp:TemplateColumn HeaderText="分类"><ItemTemplate><%# Ret_name(Convert.ToInt32(Eval("YX_NewsClass"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# Ret_stat(Convert.ToInt32(Eval("YX_NewsSH")), "审") %> <%# Ret_stat(Convert.ToInt32(Eval("YX_Stat1")), "荐") %> <%# Ret_stat(Convert.ToInt32(Eval("YX_Stat2")), "热") %> <%# Ret_stat(Convert.ToInt32(Eval("YX_Stat3")), "头") %> <%# Ret_stat(Convert.ToInt32(Eval("YX_ShowPic")), "图") %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_Addtime" HeaderText="时间" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="YX_EditNews.aspx?YX_MID=<%# Eval("YX_ID") %>">修改</a>
<a href="YX_News.aspx?YX_FS=Del&YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定删除？')">删除</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><asp:Label ID="Label1" runat="server" />　<asp:Label ID="Label2" runat="server" />　
<asp:HyperLink ID="start" runat="server" Text="首页" /> <asp:HyperLink ID="prev" runat="server" Text="上一页" />
<asp:HyperLink ID="next" runat="server" Text="下一页" /> <asp:HyperLink ID="max" runat="server" Text="尾页" />
<asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" /></p>
<p>选中的新闻：<asp:DropDownList ID="DropDownList1" runat="server">
<asp:ListItem Value="0">审核</asp:ListItem>
<asp:ListItem Value="10">取消审核</asp:ListItem>
<asp:ListItem Value="4">设为推荐</asp:ListItem>
<asp:ListItem Value="5">取消推荐</asp:ListItem>
<asp:ListItem Value="2">设为热点</asp:ListItem>
<asp:ListItem Value="3">取消热点</asp:ListItem>
<asp:ListItem Value="6">设为头条</asp:ListItem>
<asp:ListItem Value="7">取消头条</asp:ListItem>
<asp:ListItem Value="1">删除</asp:ListItem>
<asp:ListItem Value="8">删除全部新闻</asp:ListItem>
<asp:ListItem Value="9">全部设为已审</asp:ListItem>
</asp:DropDownList> <asp:Button ID="Button2" runat="server" Text="执行" OnClick="Button2_Click" CausesValidation="false" /></p>
</asp:Panel>
</form>
</body>
</html>
