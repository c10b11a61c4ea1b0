<%@ Page Language="C#" Inherits="Admin_YX_Product_AdminPPai" %>
<%@ Register Src="../pinpaiClass_list.ascx" TagName="pinpaiClass_list" TagPrefix="uc1" %>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<p><a href="AdminPPai.aspx">添加品牌</a> | <a href="AdminPPai.aspx?YX_FS=admin">管理品牌</a></p>
<asp:Panel ID="Panel1" runat="server">
<table>
<tr><td>品牌名称：</td><td><asp:TextBox ID="TextBox1" runat="server" MaxLength="50" /></td></tr>
<tr><td>所属分类：</td><td><uc1:pinpaiClass_list ID="pinpaiClass1" runat="server" /></td></tr>
<tr><td>品牌图片地址：</td><td><asp:TextBox ID="imgUrl" runat="server" Width="300" /></td></tr>
<tr><td>推荐：</td><td><asp:RadioButton ID="RadioButton1" runat="server" GroupName="tj" Text="是" /><asp:RadioButton ID="RadioButton2" runat="server" GroupName="tj" Text="否" Checked="true" /></td></tr>
<tr><td>品牌介绍：</td><td><asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine" Rows="5" Columns="50" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" Width="100%">
<Columns>
<asp:BoundColumn DataField="YX_PinPaiName" HeaderText="品牌名称" />
<asp:TemplateColumn HeaderText="所属分类"><ItemTemplate><%# Ret_Class(Eval("YX_ClassID").ToString()) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="推荐"><ItemTemplate><%# Ret_Tj(Convert.ToInt32(Eval("YX_panpaitj"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="YX_EditPinPai.aspx?YX_MID=<%# Eval("YX_ID") %>">修改</a>
<a href="AdminPPai.aspx?Stat=Ok&amp;YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定要删除吗？')">删除</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</asp:Panel>
</form>
</body>
</html>
