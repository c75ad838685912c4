<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="SetCustomerRelation" Src="~/Count/ASCX/SetCustomerRelation.ascx" %>
<html>
<head><title>分销客户关系</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:SetCustomerRelation ID="SetCustomerRelation1" runat="server" />
</form>
</body>
</html>
