<%@ Page Language="C#" Inherits="VipUser_Yx_OderSearch" %>
