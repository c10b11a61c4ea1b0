<%@ Page Language="C#" AutoEventWireup="false" Inherits="RALTAFEN.Pages._ArticleTJ" %>
