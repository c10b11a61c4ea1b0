<%@ Page Language="C#" Inherits="Admin_YX_Product_YX_EditLp" %>
<html>
<head><title>修改礼品</title></head>
<body>
<form id="form1" runat="server">
<p><a href="AdminLp.aspx?Flag=Add">添加礼品</a> | <a href="AdminLp.aspx">管理礼品</a></p>
<table>
<tr><td>礼品名称：</td><td><asp:TextBox ID="t1" runat="server" MaxLength="50" Width="300" /></td></tr>
<tr><td>礼品图片：</td><td><input type="text" id="imgUrl2" runat="server" size="40" /><br /><iframe src="YX_Upfile3.aspx" width="400" height="30" frameborder="0" scrolling="no"></iframe></td></tr>
<tr><td>价格：</td><td><asp:TextBox ID="t3" runat="server" Width="80" /> 元</td></tr>
<tr><td>所需积分：</td><td><asp:TextBox ID="t4" runat="server" Width="80" /></td></tr>
<tr><td>数量：</td><td><asp:TextBox ID="t5" runat="server" Width="80" /></td></tr>
<tr><td>礼品介绍：</td><td><textarea id="content1" runat="server" rows="8" cols="60"></textarea></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /></td></tr>
</table>
</form>
<script type="text/javascript">document.form1 = document.getElementById("form1");</script>
</body>
</html>
