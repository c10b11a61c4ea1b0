<%@ Page Language="C#" Inherits="OrderOk" %>
