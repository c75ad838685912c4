<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="CalSellProductOfAreaPrint" Src="~/BillPrint/ASCX/CalSellProductOfAreaPrint.ascx" %>
<html>
<head><title>打印</title><style type="text/css">@media print { .noprint { display: none; } }</style><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:CalSellProductOfAreaPrint ID="CalSellProductOfAreaPrint1" runat="server" />
</form>
</body>
</html>
