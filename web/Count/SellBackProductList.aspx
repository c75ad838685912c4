<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="SellBackProductList" Src="~/Count/ASCX/SellBackProductList.ascx" %>
<html>
<head><title>退货明细</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:SellBackProductList ID="SellBackProductList1" runat="server" />
</form>
</body>
</html>
