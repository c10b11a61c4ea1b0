<%@ Page Language="C#" Inherits="YX_ShopVotere" %>
