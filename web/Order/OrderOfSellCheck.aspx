<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="OrderOfSell" Src="~/Order/ASCX/OrderOfSell.ascx" %>
<html>
<head><title>订单审核</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:OrderOfSell ID="OrderOfSell1" runat="server" InitType="0" AllowEdit="1" GotoPage="OrderEdit.aspx" />
</form>
</body>
</html>
