<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="SellWar" Src="~/Count/ASCX/SellWar.ascx" %>
<html>
<head><title>销售预警</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:SellWar ID="SellWar1" runat="server" />
</form>
</body>
</html>
