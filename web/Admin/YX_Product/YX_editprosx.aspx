<%@ Page Language="C#" Inherits="Admin_YX_Product_YX_editprosx" %>
<%@ Register Src="../prosx_list.ascx" TagName="prosx_list" TagPrefix="uc1" %>
<html>
<head><title>修改商品参数</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>所属参数：</td><td><uc1:prosx_list ID="prosx1" runat="server" /></td></tr>
<tr><td>名称：</td><td><asp:TextBox ID="TextBox1" runat="server" MaxLength="50" /></td></tr>
<tr><td></td><td><asp:HiddenField ID="HiddenField1" runat="server" /><asp:HiddenField ID="HiddenField2" runat="server" /><asp:Button ID="Button3" runat="server" Text="修改" OnClick="Button3_Click1" /></td></tr>
</table>
</form>
</body>
</html>
