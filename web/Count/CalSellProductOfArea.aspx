<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="CalSellProductOfArea" Src="~/Count/ASCX/CalSellProductOfArea.ascx" %>
<html>
<head><title>地区销售统计</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:CalSellProductOfArea ID="CalSellProductOfArea1" runat="server" />
</form>
</body>
</html>
