<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="BuyBackPrint" Src="~/BillPrint/ASCX/BuyBackPrint.ascx" %>
<html>
<head><title>供应商退货单</title>
<script type="text/javascript">
function printview() { window.print(); }
function printsetup() { window.print(); }
</script>
</head>
<body>
<form id="Form1" runat="server">
<uc:BuyBackPrint ID="BuyBackPrint1" runat="server" />
</form>
</body>
</html>
