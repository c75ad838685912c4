<%@ Page Language="C#" Inherits="Ascx_SelectBillOfBuy" %>
<%@ Register TagPrefix="uc" TagName="SelectBillOfBuy" Src="~/Buy/ASCX/SelectBillOfBuy.ascx" %>
<html>
<head><title>选择采购单</title>
<script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<uc:SelectBillOfBuy ID="objBuy" runat="server" />
</form>
</body>
</html>
