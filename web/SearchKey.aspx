<%@ Page Language="C#" Inherits="SearchKey" %>
