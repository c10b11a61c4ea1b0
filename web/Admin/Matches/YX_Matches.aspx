<%@ Page Language="C#" Inherits="Admin_Matches_YX_Matches" %>
<html>
<head><title>配送方式</title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="Panel1" runat="server">
<table width="100%" cellpadding="3" cellspacing="1">
<tr><td><b>配送方式</b></td></tr>
<tr><td>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="YX_DowryType" HeaderText="配送方式" />
<asp:BoundColumn DataField="YX_Qdprice" HeaderText="首重价格(元)" DataFormatString="{0:0.00}" />
<asp:BoundColumn DataField="YX_QdWeight" HeaderText="首重(公斤)" DataFormatString="{0:0.00}" />
<asp:BoundColumn DataField="YX_XFDW" HeaderText="续重单价(元/公斤)" DataFormatString="{0:0.00}" />
<asp:BoundColumn DataField="YX_Content" HeaderText="说明" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="YX_Matches.aspx?YX_FS=Edit&amp;YX_MID=<%# Eval("YX_ID") %>">修改</a> <a href="YX_Matches.aspx?YX_FS=Del&amp;YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定删除吗？')">删除</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
</table>
<table width="100%" cellpadding="3" cellspacing="1">
<tr><td colspan="2"><b>添加配送方式</b></td></tr>
<tr><td width="150" align="right">配送方式：</td><td><asp:TextBox ID="TextBox4" runat="server" /></td></tr>
<tr><td align="right">首重价格：</td><td><asp:TextBox ID="TextBox6" runat="server" /> 元</td></tr>
<tr><td align="right">首重：</td><td><asp:TextBox ID="TextBox7" runat="server" /> 公斤</td></tr>
<tr><td align="right">续重单价：</td><td><asp:TextBox ID="TextBox8" runat="server" /> 元/公斤</td></tr>
<tr><td align="right">说明：</td><td><asp:TextBox ID="TextBox9" runat="server" Width="400" /></td></tr>
<tr><td></td><td><asp:Button ID="Button2" runat="server" Text="添加" OnClick="Button2_Click1" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<table width="100%" cellpadding="3" cellspacing="1">
<tr><td colspan="2"><b>修改配送方式</b></td></tr>
<tr><td width="150" align="right">配送方式：</td><td><asp:TextBox ID="TextBox3" runat="server" /></td></tr>
<tr><td align="right">首重价格：</td><td><asp:TextBox ID="TextBox2" runat="server" /> 元</td></tr>
<tr><td align="right">首重：</td><td><asp:TextBox ID="TextBox1" runat="server" /> 公斤</td></tr>
<tr><td align="right">续重单价：</td><td><asp:TextBox ID="TextBox5" runat="server" /> 元/公斤</td></tr>
<tr><td align="right">说明：</td><td><asp:TextBox ID="TextBox11" runat="server" Width="400" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
