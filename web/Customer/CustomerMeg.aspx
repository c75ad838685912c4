<%@ Page Language="C#" Inherits="Customer_CustomerMeg" %>
<%@ Register TagPrefix="uc" TagName="CustShow" Src="~/Customer/CustShow.ascx" %>
<html>
<head><title>客户档案</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<h4>客户档案</h4>
<uc:CustShow ID="CustShow1" runat="server" CustType="1"  />
</form>
</body>
</html>
