<%@ Page Language="C#" Inherits="Power_Index" %>
<html>
<head><title>权限管理</title></head>
<body>
<form id="Form1" runat="server">
</form>
</body>
</html>
