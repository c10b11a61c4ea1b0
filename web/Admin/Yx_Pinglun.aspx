<%@ Page Language="C#" Inherits="Admin_Yx_Pinglun" %>
