<%@ Page Language="C#" Inherits="ProClass2" %>
