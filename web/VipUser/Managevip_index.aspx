<%@ Page Language="C#" Inherits="VipUser_Managevip_index" %>
