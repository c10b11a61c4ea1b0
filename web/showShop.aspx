<%@ Page Language="C#" Inherits="showShop" %>
