<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="BillOfBuyPrint" Src="~/BillPrint/ASCX/BillOfBuyPrint.ascx" %>
<html>
<head><title>采购单</title>
<script type="text/javascript">
function printview() { window.print(); }
function printsetup() { window.print(); }
</script>
</head>
<body>
<form id="Form1" runat="server">
<uc:BillOfBuyPrint ID="BillOfBuyPrint1" runat="server" />
</form>
</body>
</html>
