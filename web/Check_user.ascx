<%@ Control Language="C#" Inherits="Check_user" %>
<div class="vipbar">欢迎你，<%= HttpUtility.HtmlEncode(_username) %>！ <a href="<%= ResolveUrl("~/VipUser/Managevip_index.aspx") %>">会员中心</a> <a href="<%= ResolveUrl("~/Default.aspx?Flag=LoginOut") %>">退出</a></div>
