<%@ Page Language="C#" Inherits="Admin_YX_GetNewsHtml" %>
<html>
<head runat="server"><title>生成内容页</title></head>
<body>
<form id="form1" runat="server">
<table border="0" cellpadding="3" cellspacing="1" width="100%">
<tr><td colspan="2"><b>生成文章静态页</b></td></tr>
<tr><td width="160">按编号：</td><td>从 <asp:TextBox ID="TextBox1" runat="server" Width="60" /> 到 <asp:TextBox ID="TextBox2" runat="server" Width="60" />（不含两端） <asp:Button ID="Button1" runat="server" Text="生成" OnClick="Button1_Click" /></td></tr>
<tr><td>按日期：</td><td>从 <input name="TextBox3" type="text" size="12" /> 到 <input name="TextBox4" type="text" size="12" />（如 2024-01-31） <asp:Button ID="Button3" runat="server" Text="生成" OnClick="Button3_Click" /></td></tr>
<tr><td>全部文章：</td><td><asp:Button ID="Button2" runat="server" Text="生成全部" OnClick="Button2_Click" /></td></tr>
<tr><td>未生成的文章：</td><td><asp:Button ID="Button4" runat="server" Text="生成新文章" OnClick="Button4_Click" /></td></tr>
</table>
</form>
</body>
</html>
