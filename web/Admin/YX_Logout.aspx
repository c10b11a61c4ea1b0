<%@ Page Language="C#" Inherits="Admin_Logout" %>
