<%@ Page Language="C#" Inherits="Com.Beldador.Control.Customer_CustomerMegShow" %>
<%@ Register TagPrefix="uc" TagName="ShowInfo" Src="~/Customer/Ascx/ShowInfo.ascx" %>
<html>
<head><title>客户信息</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:ShowInfo ID="ShowInfo1" runat="server" CustType="1" />
</form>
</body>
</html>
