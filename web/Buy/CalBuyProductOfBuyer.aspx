<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="CalBuyProductOfBuyer" Src="~/Buy/ASCX/CalBuyProductOfBuyer.ascx" %>
<html>
<head><title>采购统计</title>
<script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<uc:CalBuyProductOfBuyer ID="CalBuyProductOfBuyer1" runat="server" />
</form>
</body>
</html>
