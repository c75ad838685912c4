<%@ Page Language="C#" Inherits="erp.M_membercard.IntegralIncrease_add" %>
<html>
<head><title>新增积分</title></head>
<body>
<form id="Form1" runat="server">
</form>
</body>
</html>
