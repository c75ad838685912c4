<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="CheckinReportList" Src="~/Count/ASCX/CheckinReportList.ascx" %>
<html>
<head><title>销售情况上报</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:CheckinReportList ID="CheckinReportList1" runat="server" />
</form>
</body>
</html>
