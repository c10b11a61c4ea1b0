<%@ Page Language="C#" Inherits="Admin_Orderform_YX_OrderForm" %>
<%@ Register Src="../YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../Admin_Btm.ascx" TagName="Admin_Btm" TagPrefix="uc2" %>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<html>
<head id="Head1" runat="server"><title>订单管理</title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="Panel1" runat="server">
<table width="100%" cellpadding="3" cellspacing="1">
<tr><td><b>所有订单</b></td></tr>
<tr><td>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" Width="100%" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_OrderFormID" HeaderText="订单编号" />
<asp:BoundColumn DataField="YX_OrderUser" HeaderText="订货人" />
<asp:BoundColumn DataField="YX_OrderDate" HeaderText="下单时间" />
<asp:BoundColumn DataField="YX_SumPrice" HeaderText="订单金额(元)" DataFormatString="{0:0.00}" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# setSatet(Convert.ToInt32(Eval("YX_OrderStart"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="YX_OrderForm.aspx?YX_FS=Edit&amp;YX_MID=<%# Eval("YX_ID") %>">处理</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr>
<tr><td>
<asp:Label ID="Label1" runat="server" />　<asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server" Text="首页" />
<asp:HyperLink ID="prev" runat="server" Text="上一页" />
<asp:HyperLink ID="next" runat="server" Text="下一页" />
<asp:HyperLink ID="max" runat="server" Text="尾页" />
转到 <asp:DropDownList ID="iPage" runat="server" AutoPostBack="True" OnSelectedIndexChanged="sic" />
</td></tr>
<tr><td>选中的订单：
<asp:DropDownList ID="DropDownList1" runat="server">
<asp:ListItem Value="1">设为未处理</asp:ListItem>
<asp:ListItem Value="2">设为已处理</asp:ListItem>
<asp:ListItem Value="3">删除（连同订单中的商品）</asp:ListItem>
</asp:DropDownList>
<asp:Button ID="Button2" runat="server" Text="执行" OnClick="Button2_Click" />
</td></tr>
</table>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<table width="100%" cellpadding="3" cellspacing="1">
<tr><td colspan="2"><b>订单详情</b></td></tr>
<tr><td width="120" align="right">订单编号：</td><td><asp:Label ID="Label3" runat="server" /></td></tr>
<tr><td align="right">下单时间：</td><td><asp:Label ID="Label6" runat="server" /></td></tr>
<tr><td align="right">订货人：</td><td><asp:TextBox ID="TextBox2" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="TextBox2" ErrorMessage="请输入订货人！" /></td></tr>
<tr><td align="right">收货人：</td><td><asp:TextBox ID="TextBox12" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="TextBox12" ErrorMessage="请输入收货人！" /></td></tr>
<tr><td align="right">电子邮件：</td><td><asp:TextBox ID="TextBox3" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="TextBox3" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不正确！" /></td></tr>
<tr><td align="right">联系电话：</td><td><asp:TextBox ID="TextBox4" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TextBox4" ErrorMessage="请输入联系电话！" /></td></tr>
<tr><td align="right">收货地址：</td><td><asp:TextBox ID="TextBox5" runat="server" Width="300" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="TextBox5" ErrorMessage="请输入收货地址！" /></td></tr>
<tr><td align="right">邮政编码：</td><td><asp:TextBox ID="TextBox6" runat="server" MaxLength="6" /></td></tr>
<tr><td align="right">附言：</td><td><asp:TextBox ID="TextBox7" runat="server" Width="400" /></td></tr>
<tr><td align="right">送货方式：</td><td><asp:TextBox ID="TextBox8" runat="server" />
<asp:DropDownList ID="DropDownList2" runat="server" AutoPostBack="True" OnSelectedIndexChanged="DropDownList2_SelectedIndexChanged" /></td></tr>
<tr><td align="right">送货费用：</td><td><asp:TextBox ID="T9" runat="server" /> 元
<asp:RegularExpressionValidator ID="RegularExpressionValidator5" runat="server" ControlToValidate="T9" ValidationExpression="\d+(\.\d+)?" ErrorMessage="送货费用必须是数字！" /></td></tr>
<tr><td align="right">付款方式：</td><td><asp:TextBox ID="TextBox10" runat="server" />
<asp:DropDownList ID="DropDownList3" runat="server" AutoPostBack="True" OnSelectedIndexChanged="DropDownList3_SelectedIndexChanged" /></td></tr>
<tr><td align="right">付款手续费：</td><td><asp:TextBox ID="TextBox11" runat="server" /> 元
<asp:RegularExpressionValidator ID="RegularExpressionValidator6" runat="server" ControlToValidate="TextBox11" ValidationExpression="\d+(\.\d+)?" ErrorMessage="付款手续费必须是数字！" /></td></tr>
<tr><td align="right">订单金额：</td><td><asp:Label ID="Label4" runat="server" /> 元</td></tr>
<tr><td align="right">网币金额：</td><td><asp:Label ID="Label5" runat="server" /></td></tr>
<tr><td align="right">订单状态：</td><td>
<asp:DropDownList ID="DropDownList4" runat="server">
<asp:ListItem Value="0">未处理</asp:ListItem>
<asp:ListItem Value="1">已处理（等待付款）</asp:ListItem>
<asp:ListItem Value="2">已付款（等待发货）</asp:ListItem>
<asp:ListItem Value="3">已发货（等待确认）</asp:ListItem>
<asp:ListItem Value="4">买家已确认</asp:ListItem>
<asp:ListItem Value="5">交易完成</asp:ListItem>
<asp:ListItem Value="6">交易关闭</asp:ListItem>
</asp:DropDownList></td></tr>
<tr><td align="right">通知买家：</td><td>
<asp:RadioButton ID="RadioButton1" runat="server" GroupName="SendType" Text="不通知" />
<asp:RadioButton ID="RadioButton2" runat="server" GroupName="SendType" Text="发送邮件" />
<asp:RadioButton ID="RadioButton3" runat="server" GroupName="SendType" Text="发送短信" /></td></tr>
<tr><td align="right">通知标题：</td><td><asp:TextBox ID="TextBox13" runat="server" Width="300" /></td></tr>
<tr><td align="right">通知内容：</td><td><asp:TextBox ID="TextBox14" runat="server" Width="400" /></td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="保存订单" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="Panel3" runat="server">
<asp:DataGrid ID="dg2" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="YX_ProBianMa" HeaderText="商品编码" />
<asp:BoundColumn DataField="YX_ProName" HeaderText="商品名称" />
<asp:BoundColumn DataField="YX_OrderProNum" HeaderText="订购数量" />
<asp:BoundColumn DataField="YX_Price" HeaderText="市场单价" />
<asp:BoundColumn DataField="YX_ShopPrice" HeaderText="商城单价" />
<asp:BoundColumn DataField="YX_OrderAddtime" HeaderText="加入时间" />
</Columns>
</asp:DataGrid>
<uc2:Admin_Btm ID="ChangHope_btm2" runat="server" />
</asp:Panel>
</form>
</body>
</html>
