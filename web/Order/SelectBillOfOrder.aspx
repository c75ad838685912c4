<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="SelectBillOfOrder" Src="~/Order/ASCX/SelectBillOfOrder.ascx" %>
<html>
<head><title>选择订单</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:SelectBillOfOrder ID="SelectBillOfOrder1" runat="server" />
</form>
</body>
</html>
