<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="SelectBillOfBuyBack" Src="~/Buy/ASCX/SelectBillOfBuyBack.ascx" %>
<html>
<head><title>选择退货单</title>
<script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<uc:SelectBillOfBuyBack ID="SelectBillOfBuyBack1" runat="server" />
</form>
</body>
</html>
