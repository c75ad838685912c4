<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="CalSellProductOfCustomerPrint" Src="~/BillPrint/ASCX/CalSellProductOfCustomerPrint.ascx" %>
<html>
<head><title>打印</title><style type="text/css">@media print { .noprint { display: none; } }</style><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:CalSellProductOfCustomerPrint ID="CalSellProductOfCustomerPrint1" runat="server" />
</form>
</body>
</html>
