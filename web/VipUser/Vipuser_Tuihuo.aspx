<%@ Page Language="C#" Inherits="Vipuser_Vipuseryz" %>
<html>
<head><title>会员认证</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<asp:Panel ID="Panel1" runat="server">
<h3>会员实名认证</h3>
<p>真实姓名：<asp:TextBox ID="sName" runat="server" /></p>
<p>身份证号码：<input type="text" name="cIdentitycardType" size="20" /></p>
<p>身份证照片：<asp:FileUpload ID="photo" runat="server" />（jpg、gif、bmp，300KB 以内）</p>
<asp:Button ID="Button1" runat="server" Text="提交认证" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server" Visible="false">
<p>认证资料已提交，请等待审核。</p>
</asp:Panel>
</form>
</body>
</html>
