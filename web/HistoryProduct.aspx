<%@ Page Language="C#" Inherits="HistoryProduct" %>
