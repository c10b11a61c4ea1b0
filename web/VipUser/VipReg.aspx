<%@ Page Language="C#" Inherits="VipUser_VipReg" %>
<% checknum(); %>
<form id="form1" runat="server">
<asp:Button ID="regnobtn" runat="server" Text="不同意，返回首页" OnClick="regnobtn_Click" />
</form>
