<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="OrderOfSell" Src="~/Order/ASCX/OrderOfSell.ascx" %>
<html>
<head><title>订单打印</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:OrderOfSell ID="OrderOfSell1" runat="server" InitType="1" Print="true" GotoPage="../BillPrint/OrderOfSellPrint.aspx" PageLabel="销售管理 -&gt; 订单打印" />
</form>
</body>
</html>
