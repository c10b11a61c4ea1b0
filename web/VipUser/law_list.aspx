<%@ Page Language="C#" Inherits="VipUser_law_list" %>
<%@ Register Assembly="Shop" Namespace="Standny.WebControls" TagPrefix="sw" %>
<html>
<head><title>规则与投诉</title></head>
<body>
<form id="form1" runat="server">
<p><asp:LinkButton ID="LinkButton1" runat="server" Text="投诉列表一" OnClick="LinkButton1_Click" /> |
<asp:LinkButton ID="LinkButton2" runat="server" Text="投诉列表二" OnClick="LinkButton2_Click" /> |
<asp:LinkButton ID="LinkButton3" runat="server" Text="投诉列表三" OnClick="LinkButton3_Click" /> |
<asp:LinkButton ID="LinkButton4" runat="server" Text="投诉列表四" OnClick="LinkButton4_Click" /></p>
<asp:Panel ID="Panel1" runat="server">
<h3>投诉列表一</h3>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="False" Width="100%" OnDeleteCommand="DataGrid1_DeleteCommand" OnItemDataBound="DataGrid1_ItemDataBound">
<Columns>
<asp:BoundColumn DataField="yx_id" HeaderText="编号" />
<asp:BoundColumn DataField="yx_tscontent" HeaderText="投诉内容" />
<asp:BoundColumn DataField="yx_tsjg" HeaderText="处理结果" />
<asp:BoundColumn DataField="yx_tsdate" HeaderText="投诉时间" />
<asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="操作" />
</Columns>
</asp:DataGrid>
<sw:WebPager ID="WebPager1" runat="server" PageSize="10" OnPageChanged="WebPager1_PageChanged" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server" Visible="false">
<h3>投诉列表二</h3>
<asp:DataGrid ID="DataGrid2" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="yx_id" HeaderText="编号" />
<asp:BoundColumn DataField="yx_tscontent" HeaderText="投诉内容" />
<asp:BoundColumn DataField="yx_tsjg" HeaderText="处理结果" />
<asp:BoundColumn DataField="yx_tsdate" HeaderText="投诉时间" />
</Columns>
</asp:DataGrid>
<sw:WebPager ID="WebPager2" runat="server" PageSize="10" OnPageChanged="WebPager2_PageChanged" />
</asp:Panel>
<asp:Panel ID="Panel3" runat="server" Visible="false">
<h3>投诉列表三</h3>
<asp:DataGrid ID="DataGrid3" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="yx_id" HeaderText="编号" />
<asp:BoundColumn DataField="yx_tscontent" HeaderText="投诉内容" />
<asp:BoundColumn DataField="yx_tsjg" HeaderText="处理结果" />
<asp:BoundColumn DataField="yx_tsdate" HeaderText="投诉时间" />
</Columns>
</asp:DataGrid>
<sw:WebPager ID="WebPager3" runat="server" PageSize="10" OnPageChanged="WebPager3_PageChanged" />
</asp:Panel>
<asp:Panel ID="Panel4" runat="server" Visible="false">
<h3>投诉列表四</h3>
<asp:DataGrid ID="DataGrid4" runat="server" AutoGenerateColumns="False" Width="100%">
<Columns>
<asp:BoundColumn DataField="yx_id" HeaderText="编号" />
<asp:BoundColumn DataField="yx_tscontent" HeaderText="投诉内容" />
<asp:BoundColumn DataField="yx_tsjg" HeaderText="处理结果" />
<asp:BoundColumn DataField="yx_tsdate" HeaderText="投诉时间" />
</Columns>
</asp:DataGrid>
<sw:WebPager ID="WebPager4" runat="server" PageSize="10" OnPageChanged="WebPager4_PageChanged" />
</asp:Panel>
</form>
</body>
</html>
