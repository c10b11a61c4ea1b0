<%@ Control Language="C#" Inherits="Admin_Admin_Btm" %>
<div style="text-align:center">页面执行时间：<asp:Label ID="Lab_time" runat="server" /> 秒　<%= Websitname %></div>
