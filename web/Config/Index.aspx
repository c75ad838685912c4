<%@ Page Language="C#" Inherits="Config_Index" %>
<html>
<head><title>系统设置</title></head>
<body>
<form id="form1" runat="server">
<b>系统设置</b>
</form>
</body>
</html>
