<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="SellProductsList" Src="~/Count/ASCX/SellProductsList.ascx" %>
<html>
<head><title>销售明细</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:SellProductsList ID="SellProductsList1" runat="server" />
</form>
</body>
</html>
