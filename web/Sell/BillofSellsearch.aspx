<%@ Page Language="C#" Inherits="erp.Sell.BillOfRetailSearch" %>
<%@ Register TagPrefix="uc" TagName="BillOfSell" Src="~/Ascx/BillOfSell.ascx" %>
<html>
<head><title>销售单查询</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:BillOfSell ID="Billofsell2" runat="server" InitType="0" PageLabel="销售管理 -&gt; 销售单查询" />
</form>
</body>
</html>
