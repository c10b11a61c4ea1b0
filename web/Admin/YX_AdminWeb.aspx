<%@ Page Language="C#" Inherits="Admin_YX_AdminWeb" %>
<html>
<head><title>管理中心</title></head>
<frameset rows="40,*" frameborder="0">
  <frame name="topFrame" src="YX_Amin_Top.aspx" scrolling="no" />
  <frameset cols="160,*" frameborder="0">
    <frame name="leftFrame" src="YX_Default.aspx" />
    <frame name="mainFrame" src="YX_readme.aspx" />
  </frameset>
</frameset>
</html>
