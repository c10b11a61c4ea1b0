<%@ Page Language="C#" Inherits="LiPin" %>
