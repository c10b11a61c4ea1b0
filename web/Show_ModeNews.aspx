<%@ Page Language="C#" Inherits="Show_ModeNews" %>
