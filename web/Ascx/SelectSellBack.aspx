<%@ Page Language="C#" Inherits="Ascx_SelectSellBack" %>
<%@ Register TagPrefix="uc" TagName="SelectSellBack" Src="~/SellBack/ASCX/SelectSellBack.ascx" %>
<html>
<head><title>选择客户退货单</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:SelectSellBack ID="SelectSellBack1" runat="server" />
</form>
</body>
</html>
