<%@ Page Language="C#" Inherits="erp.M_membercard.IntegralIncrease" %>
<html>
<head><title>积分增加</title></head>
<body>
<form id="Form1" runat="server">
</form>
</body>
</html>
