<%@ Page Language="C#" Inherits="Customer_Rake" %>
<%@ Register TagPrefix="uc" TagName="SetAdd" Src="~/Customer/SetAdd.ascx" %>
<html>
<head><title>返点率</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:SetAdd ID="SetAdd1" runat="server" />
</form>
</body>
</html>
