<%@ Page Language="C#" Inherits="Buy_BillOfBuyEdit" %>
<%@ Register TagPrefix="uc" TagName="BillOfBuyEdit" Src="~/Buy/ASCX/BillOfBuyEdit.ascx" %>
<html>
<head><title>采购单</title>
<script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<uc:BillOfBuyEdit ID="BillOfBuyEdit1" runat="server" />
</form>
</body>
</html>
