<%@ Page Language="C#" Inherits="Sell_billofsellback" %>
<%@ Register TagPrefix="uc" TagName="BillOfSell" Src="~/Ascx/BillOfSell.ascx" %>
<html>
<head><title>销售单退货处理</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:BillOfSell ID="BillOfSell1" runat="server" InitType="-1" />
</form>
</body>
</html>
