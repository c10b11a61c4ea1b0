<%@ Control Language="C#" Inherits="Admin_prosx_list" %>
<%= ss() %>
