<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="SellBackList" Src="~/SellBack/ASCX/SellBackList.ascx" %>
<html>
<head><title>客户退货单</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:SellBackList ID="SellBackList1" runat="server" />
</form>
</body>
</html>
