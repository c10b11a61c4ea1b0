<%@ Page Language="C#" Inherits="infouser" %>
