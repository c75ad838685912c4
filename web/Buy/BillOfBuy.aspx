<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="BillOfBuy" Src="~/Buy/ASCX/BillOfBuy.ascx" %>
<html>
<head><title>采购单</title>
<script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<uc:BillOfBuy ID="BillOfBuy1" runat="server" InitType="0" AllowEdit="1" CancelType="0" GotoPage="BillOfBuyEdit.aspx" />
</form>
</body>
</html>
