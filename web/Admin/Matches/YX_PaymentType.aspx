<%@ Page Language="C#" Inherits="Admin_Matches_YX_PaymentType" %>
<html>
<head><title>汇款方式</title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="Panel1" runat="server">
<table width="100%" cellpadding="3" cellspacing="1">
<tr><td><b>汇款方式</b></td></tr>
<tr><td>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="YX_HKFution" HeaderText="汇款方式" />
<asp:BoundColumn DataField="YX_Username" HeaderText="收款人" />
<asp:BoundColumn DataField="YX_ZHao" HeaderText="帐号" />
<asp:BoundColumn DataField="YX_HKContent" HeaderText="说明" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="YX_PaymentType.aspx?YX_FS=Edit&amp;YX_MID=<%# Eval("YX_ID") %>">修改</a> <a href="YX_PaymentType.aspx?YX_FS=Del&amp;YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定删除吗？')">删除</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
</table>
<table width="100%" cellpadding="3" cellspacing="1">
<tr><td colspan="2"><b>添加汇款方式</b></td></tr>
<tr><td width="120" align="right">汇款方式：</td><td><asp:TextBox ID="TextBox4" runat="server" /></td></tr>
<tr><td align="right">收款人：</td><td><asp:TextBox ID="TextBox1" runat="server" /></td></tr>
<tr><td align="right">帐号：</td><td><asp:TextBox ID="TextBox2" runat="server" /></td></tr>
<tr><td align="right">说明：</td><td><asp:TextBox ID="TextBox9" runat="server" Width="400" /></td></tr>
<tr><td></td><td><asp:Button ID="Button2" runat="server" Text="添加" OnClick="Button2_Click1" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<table width="100%" cellpadding="3" cellspacing="1">
<tr><td colspan="2"><b>修改汇款方式</b></td></tr>
<tr><td width="120" align="right">汇款方式：</td><td><asp:TextBox ID="TextBox3" runat="server" /></td></tr>
<tr><td align="right">收款人：</td><td><asp:TextBox ID="TextBox5" runat="server" /></td></tr>
<tr><td align="right">帐号：</td><td><asp:TextBox ID="TextBox6" runat="server" /></td></tr>
<tr><td align="right">说明：</td><td><asp:TextBox ID="TextBox11" runat="server" Width="400" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
