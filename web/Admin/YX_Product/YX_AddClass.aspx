<%@ Page Language="C#" Inherits="Admin_YX_Product_YX_AddClass" %>
<%@ Register Src="../YX_Class_list.ascx" TagName="Class_list" TagPrefix="uc1" %>
<html>
<head runat="server"><title></title></head>
<body>
<form id="form1" runat="server">
<p><a href="YX_AddClass.aspx">添加商品分类</a> | <a href="YX_AddClass.aspx?YX_SF=Manage">管理商品分类</a></p>
<asp:Panel ID="Panel1" runat="server">
<table>
<tr><td>所属分类：</td><td><uc1:Class_list ID="Class_list1" runat="server" /></td></tr>
<tr><td>分类名称：</td><td><asp:TextBox ID="ClassName" runat="server" MaxLength="50" /></td></tr>
<tr><td>关键字：</td><td><asp:TextBox ID="Keys_Words" runat="server" MaxLength="200" Width="300" /></td></tr>
<tr><td>分类说明：</td><td><textarea name="content1" rows="5" cols="50"></textarea></td></tr>
<tr><td>沿用参数的分类编号：</td><td><asp:TextBox ID="YX_Cs" runat="server" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" Width="100%" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:TemplateColumn HeaderText="分类名称"><ItemTemplate><%# Str_Class(Convert.ToInt32(Eval("YX_ID"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="YX_EditClaas.aspx?YX_MID=<%# Eval("YX_ID") %>">修改</a>
<a href="YX_UDClass.aspx?Dic=Up&amp;YX_MID=<%# Eval("YX_ID") %>">上移</a>
<a href="YX_UDClass.aspx?Dic=Down&amp;YX_MID=<%# Eval("YX_ID") %>">下移</a>
<a href="Move_Class.aspx?YX_MID=<%# Eval("YX_ID") %>">移动</a>
<a href="Admin_ClassPro.aspx?flag=0&amp;YX_MID=<%# Eval("YX_ID") %>">商品</a>
<a href="YX_AddClass.aspx?YX_SF=Del&amp;YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定要删除该分类及其商品吗？')">删除</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</asp:Panel>
</form>
</body>
</html>
