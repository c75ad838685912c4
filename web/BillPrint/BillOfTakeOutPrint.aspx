<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="BillOfTakeOutPrint" Src="~/BillPrint/ASCX/BillOfTakeOutPrint.ascx" %>
<html>
<head><title>出库单</title>
<script type="text/javascript">
function printview() { window.print(); }
function printsetup() { window.print(); }
</script>
</head>
<body>
<form id="Form1" runat="server">
<uc:BillOfTakeOutPrint ID="BillOfTakeOutPrint1" runat="server" />
</form>
</body>
</html>
