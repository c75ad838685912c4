<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="BillOfPutinPrint" Src="~/BillPrint/ASCX/BillOfPutinPrint.ascx" %>
<html>
<head><title>入库单</title>
<script type="text/javascript">
function printview() { window.print(); }
function printsetup() { window.print(); }
</script>
</head>
<body>
<form id="Form1" runat="server">
<uc:BillOfPutinPrint ID="BillOfPutinPrint1" runat="server" />
</form>
</body>
</html>
