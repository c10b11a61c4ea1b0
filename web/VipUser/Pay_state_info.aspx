<%@ Page Language="C#" Inherits="Vipuser_Pay_state_info" %>
