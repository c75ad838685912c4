<%@ Page Language="C#" Inherits="Com.Beldador.Control.Customer_ServerCustOrder" %>
<%@ Register TagPrefix="uc" TagName="EmpAndCust" Src="~/Customer/EmpAndCust.ascx" %>
<html>
<head><title>客户订货</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:EmpAndCust ID="EmpAndCust1" runat="server" />
</form>
</body>
</html>
