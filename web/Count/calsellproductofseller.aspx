<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="calsellproductofseller" Src="~/Count/ASCX/calsellproductofseller.ascx" %>
<html>
<head><title>业务员销售统计</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:calsellproductofseller ID="calsellproductofseller1" runat="server" />
</form>
</body>
</html>
