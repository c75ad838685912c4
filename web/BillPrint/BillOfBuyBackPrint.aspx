<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="BillOfBuyBackPrint" Src="~/BillPrint/ASCX/BillOfBuyBackPrint.ascx" %>
<html>
<head><title>采购退货单</title>
<script type="text/javascript">
function printview() { window.print(); }
function printsetup() { window.print(); }
</script>
</head>
<body>
<form id="Form1" runat="server">
<uc:BillOfBuyBackPrint ID="BillOfBuyBackPrint1" runat="server" />
</form>
</body>
</html>
