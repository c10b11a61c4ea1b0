<%@ Control Language="C#" Inherits="Admin_YX_areaClass" %>
<%= ss() %>
