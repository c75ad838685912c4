<%@ Page Language="C#" Inherits="Customer_ProviderEdit" %>
<html>
<head><title>供应商档案</title></head>
<body>
<form id="Form1" runat="server">
</form>
</body>
</html>
