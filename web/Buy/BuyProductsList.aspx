<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="BuyProductsList" Src="~/Buy/ASCX/BuyProductsList.ascx" %>
<html>
<head><title>采购明细查询</title>
<script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<uc:BuyProductsList ID="BuyProductsList1" runat="server" />
</form>
</body>
</html>
