<%@ Page Language="C#" Inherits="UserDetail" %>
<html>
<head><title>个人资料</title></head>
<body>
<form id="form_basic_admin" runat="server" enctype="multipart/form-data">
<h3>个人资料</h3>
<table>
<tr><td>会员名：</td><td><asp:Label ID="Label1" runat="server" /></td></tr>
<tr><td>认证状态：</td><td><asp:Label ID="status" runat="server" /></td></tr>
<tr><td>昵称：</td><td><input type="text" id="userNickName" runat="server" /></td></tr>
<tr><td>性别：</td><td><input type="radio" id="radio1" name="sex" value="1" runat="server" />男 <input type="radio" id="radio2" name="sex" value="0" runat="server" />女</td></tr>
<tr><td>密码问题：</td><td><input type="text" id="YX_UserPwdQuestion" runat="server" /></td></tr>
<tr><td>密码答案：</td><td><input type="text" id="YX_UserAnswer" runat="server" /></td></tr>
<tr><td>电子邮件：</td><td><input type="text" id="Text1" runat="server" /></td></tr>
<tr><td>手机：</td><td><input type="text" id="mobile" runat="server" /></td></tr>
<tr><td>真实姓名：</td><td><input type="text" id="trueName" runat="server" /></td></tr>
<tr><td>身份证号：</td><td><input type="text" id="IdCard" runat="server" /></td></tr>
<tr><td>所在地区：</td><td><select name="prov" id="prov"><option value="1">北京</option><option value="2">上海</option><option value="3">广东</option></select> <select name="city" id="city"><option value="4">东城区</option><option value="5">浦东新区</option><option value="6">广州</option><option value="7">深圳</option></select>
<script>document.getElementById("prov").value="<%= prov2 %>";document.getElementById("city").value="<%= city2 %>";</script></td></tr>
<tr><td>详细地址：</td><td><input type="text" id="userAddr" runat="server" /></td></tr>
<tr><td>邮编：</td><td><input type="text" id="postCode" runat="server" /></td></tr>
<tr><td>电话：</td><td><input type="text" id="sPhoneNum1" size="5" runat="server" />-<input type="text" id="sPhoneNum2" runat="server" />-<input type="text" id="sPhoneNum3" size="5" runat="server" /></td></tr>
<tr><td>传真：</td><td><input type="text" id="sFaxNum1" size="5" runat="server" />-<input type="text" id="sFaxNum2" runat="server" />-<input type="text" id="sFaxNum3" size="5" runat="server" /></td></tr>
<tr><td>交易方式：</td><td><asp:Label ID="trademethod" runat="server" /></td></tr>
<tr><td>照片：</td><td><asp:FileUpload ID="photo" runat="server" /></td></tr>
<tr><td>新密码：</td><td><input type="password" name="modifyPassword" /> (不修改请留空)</td></tr>
<tr><td>确认新密码：</td><td><input type="password" id="AgainPassword" runat="server" /></td></tr>
<tr><td></td><td><asp:Button ID="buuton1" runat="server" Text="保存" OnClick="buuton1_Click" /> <a href="VipUser/Managevip_index.aspx">会员中心</a></td></tr>
</table>
</form>
</body>
</html>
