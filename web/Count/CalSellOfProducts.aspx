<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="CalSellOfProducts" Src="~/Count/ASCX/CalSellOfProducts.ascx" %>
<html>
<head><title>产品销售统计</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:CalSellOfProducts ID="CalSellOfProducts1" runat="server" />
</form>
</body>
</html>
