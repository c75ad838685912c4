<%@ Page Language="C#" Inherits="Customer_CustSearch" %>
<%@ Register TagPrefix="uc" TagName="CustShow" Src="~/Customer/CustShow.ascx" %>
<html>
<head><title>选择客户</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<h4>选择客户</h4>
<uc:CustShow ID="CustShow1" runat="server" CustType="1" SearchType="1" ISRadio="1" />
</form>
</body>
</html>
