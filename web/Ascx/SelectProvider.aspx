<%@ Page Language="C#" Inherits="Ascx_SelectProvider" %>
<html>
<head><title>选择供应商</title></head>
<body>
<form id="Form1" runat="server">
</form>
</body>
</html>
