<%@ Page Language="C#" Inherits="Config_FileDown" %>
<html>
<head><title>下载</title></head>
<body>
<form id="Form1" runat="server">
</form>
</body>
</html>
