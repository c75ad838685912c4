<%@ Page Language="C#" Inherits="Customer_ServeList" %>
<html>
<head><title>客户服务</title></head>
<body>
<form id="Form1" runat="server">
</form>
</body>
</html>
