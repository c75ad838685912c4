<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="SelectSubCustomer" Src="~/Count/ASCX/SelectSubCustomer.ascx" %>
<html>
<head><title>选择下级客户</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:SelectSubCustomer ID="SelectSubCustomer1" runat="server" />
</form>
</body>
</html>
