<%@ Page Language="C#" Inherits="Main_Default" %>
<html>
<head><title>贝尔达多 ERP</title></head>
<frameset rows="40,*,24" border="0">
  <frame name="top" src="top.htm" scrolling="no" />
  <frameset cols="200,*">
    <frame name="menu" src="menu.aspx" />
    <frame name="main" src="main.aspx" />
  </frameset>
  <frame name="bottom" src="bottom.aspx" scrolling="no" />
</frameset>
</html>
