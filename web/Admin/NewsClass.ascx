<%@ Control Language="C#" Inherits="Admin_NewsClass" %>
<%= ss() %>
