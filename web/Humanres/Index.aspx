<%@ Page Language="C#" Inherits="Humanres_Index" %>
<html>
<head><title>人力资源</title></head>
<body>
<form id="form1" runat="server">
<b>人力资源</b>
</form>
</body>
</html>
