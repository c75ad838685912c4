<%@ Page Language="C#" Inherits="Customer_ProviderShow" %>
<%@ Register TagPrefix="uc" TagName="ShowInfo" Src="~/Customer/Ascx/ShowInfo.ascx" %>
<html>
<head><title>供应商信息</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:ShowInfo ID="ShowInfo1" runat="server" CustType="0" />
</form>
</body>
</html>
