<%@ Page Language="C#" Inherits="Admin_YX_Product_RetPinpai" %>
