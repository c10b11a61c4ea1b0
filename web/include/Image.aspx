<%@ Page Language="C#" Inherits="Admin_Image" %>
