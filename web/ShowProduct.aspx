<%@ Page Language="C#" Inherits="ShowProduct" %>
