<%@ Page Language="C#" Inherits="Customer_ProviderPriceList" %>
<%@ Register TagPrefix="uc" TagName="CustShow" Src="~/Customer/CustShow.ascx" %>
<html>
<head><title>供应商价格配置</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<h4>供应商价格配置</h4>
<uc:CustShow ID="CustShow1" runat="server" CustType="0" PriceDE="1" />
</form>
</body>
</html>
