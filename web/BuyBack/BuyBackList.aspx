<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="BuyBackList" Src="~/BuyBack/ASCX/BuyBackList.ascx" %>
<html>
<head><title>按供应商退货</title>
<script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<uc:BuyBackList ID="BuyBackList1" runat="server" />
</form>
</body>
</html>
