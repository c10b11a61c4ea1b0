<%@ Control Language="C#" Inherits="Admin_pinpaiClass_list" %>
<%= ss() %>
