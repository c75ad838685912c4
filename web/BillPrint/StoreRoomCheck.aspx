<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="StoreRoomCheck" Src="~/BillPrint/ASCX/StoreRoomCheck.ascx" %>
<html>
<head><title>盘点表</title>
<script type="text/javascript">
function printview() { window.print(); }
function printsetup() { window.print(); }
</script>
</head>
<body>
<form id="Form1" runat="server">
<uc:StoreRoomCheck ID="StoreRoomCheck1" runat="server" />
</form>
</body>
</html>
