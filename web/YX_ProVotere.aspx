<%@ Page Language="C#" Inherits="YX_ProVotere" %>
