<%@ Control Language="C#" Inherits="ChangeHope.Shopclass" %>
<%= ss() %>
