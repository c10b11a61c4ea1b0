<%@ Page Language="C#" Inherits="Admin_YX_Product_YX_EditPinPai" %>
<%@ Register Src="../pinpaiClass_list.ascx" TagName="pinpaiClass_list" TagPrefix="uc1" %>
<html>
<head><title>修改品牌</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>品牌名称：</td><td><asp:TextBox ID="TextBox1" runat="server" MaxLength="50" /></td></tr>
<tr><td>所属分类：</td><td><uc1:pinpaiClass_list ID="pinpaiClass1" runat="server" /></td></tr>
<tr><td>品牌图片地址：</td><td><asp:TextBox ID="imgUrl" runat="server" Width="300" /></td></tr>
<tr><td>推荐：</td><td><asp:RadioButton ID="RadioButton1" runat="server" GroupName="tj" Text="是" /><asp:RadioButton ID="RadioButton2" runat="server" GroupName="tj" Text="否" /></td></tr>
<tr><td>品牌介绍：</td><td><asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine" Rows="5" Columns="50" /></td></tr>
<tr><td></td><td><asp:HiddenField ID="HiddenField1" runat="server" /><asp:Button ID="Button3" runat="server" Text="修改" OnClick="Button3_Click1" /></td></tr>
</table>
</form>
</body>
</html>
