<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="CalBuyOfProducts" Src="~/Buy/ASCX/CalBuyOfProducts.ascx" %>
<html>
<head><title>采购统计</title>
<script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
<uc:CalBuyOfProducts ID="CalBuyOfProducts1" runat="server" />
</body>
</html>
