<%@ Page Language="C#" Inherits="Admin_Orderform_Yx_OrderSearch" %>
<html>
<head><title>订单查询</title></head>
<body>
<form id="form1" runat="server">
<table width="100%" cellpadding="3" cellspacing="1">
<tr><td><b>订单查询</b></td></tr>
<tr><td>
<asp:RadioButtonList ID="RadioButtonList1" runat="server" RepeatDirection="Horizontal" AutoPostBack="True" OnSelectedIndexChanged="RadioButtonList1_SelectedIndexChanged">
<asp:ListItem Value="0" Selected="True">按订单号查询</asp:ListItem>
<asp:ListItem Value="1">按日期查询</asp:ListItem>
</asp:RadioButtonList>
</td></tr>
<tr><td>
<asp:Panel ID="Panel1" runat="server">
订单号：<asp:TextBox ID="orderno" runat="server" />
<asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server" Visible="False">
从 <asp:TextBox ID="orderdate" runat="server" Width="90" />
<asp:Button ID="Button3" runat="server" Text="选择日期" OnClick="Button3_Click" />
到 <asp:TextBox ID="orderdateend" runat="server" Width="90" />
<asp:Button ID="Button4" runat="server" Text="选择日期" OnClick="Button4_Click" />
<asp:Button ID="Button2" runat="server" Text="查询" OnClick="Button2_Click" />
<br />
<asp:Calendar ID="Calendar1" runat="server" Visible="False" OnSelectionChanged="Calendar1_SelectionChanged" />
<asp:Calendar ID="Calendar2" runat="server" Visible="False" OnSelectionChanged="Calendar2_SelectionChanged" />
</asp:Panel>
</td></tr>
<tr><td bgcolor="#336699"><asp:Label ID="Label1" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
