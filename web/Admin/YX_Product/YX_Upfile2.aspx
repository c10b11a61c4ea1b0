<%@ Page Language="C#" Inherits="Admin_YX_Product_YX_UpFile2" %>
<html>
<head><title>上传图片</title></head>
<body style="margin:0">
<form id="form1" runat="server">
<asp:FileUpload ID="FileUpload1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" />
</form>
</body>
</html>
