<%@ Control Language="C#" Inherits="Admin_Class_list" %>
<%= ss() %>
