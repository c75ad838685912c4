<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="CalSellProductOfCustomer" Src="~/Count/ASCX/CalSellProductOfCustomer.ascx" %>
<html>
<head><title>客户销售统计</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:CalSellProductOfCustomer ID="CalSellProductOfCustomer1" runat="server" />
</form>
</body>
</html>
