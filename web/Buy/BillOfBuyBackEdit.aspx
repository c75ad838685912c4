<%@ Page Language="C#" Inherits="Buy_BillOfBuyBackEdit" %>
<%@ Register TagPrefix="uc" TagName="BillOfBuyBackEdit" Src="~/Buy/ASCX/BillOfBuyBackEdit.ascx" %>
<html>
<head><title>采购退货单</title>
<script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<uc:BillOfBuyBackEdit ID="BillOfBuyBackEdit1" runat="server" />
</form>
</body>
</html>
