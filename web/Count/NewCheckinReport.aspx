<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="NewCheckinReport" Src="~/Count/ASCX/NewCheckinReport.ascx" %>
<html>
<head><title>销售情况上报</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:NewCheckinReport ID="NewCheckinReport1" runat="server" />
</form>
</body>
</html>
