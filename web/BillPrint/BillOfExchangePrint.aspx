<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="BillOfExchangePrint" Src="~/BillPrint/ASCX/BillOfExchangePrint.ascx" %>
<html>
<head><title>调拨单</title>
<script type="text/javascript">
function printview() { window.print(); }
function printsetup() { window.print(); }
</script>
</head>
<body>
<form id="Form1" runat="server">
<uc:BillOfExchangePrint ID="BillOfExchangePrint1" runat="server" />
</form>
</body>
</html>
