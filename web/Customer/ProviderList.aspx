<%@ Page Language="C#" Inherits="Customer_ProviderList" %>
<%@ Register TagPrefix="uc" TagName="CustShow" Src="~/Customer/CustShow.ascx" %>
<html>
<head><title>供应商档案</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<h4>供应商档案</h4>
<uc:CustShow ID="CustShow1" runat="server" CustType="0"  />
</form>
</body>
</html>
