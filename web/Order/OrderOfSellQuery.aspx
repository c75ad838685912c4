<%@ Page Language="C#" Inherits="PageBase" %>
<%@ Register TagPrefix="uc" TagName="OrderOfSell" Src="~/Order/ASCX/OrderOfSell.ascx" %>
<html>
<head><title>订单查询</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:OrderOfSell ID="OrderOfSell1" runat="server" InitType="0" AllowEdit="0" GotoPage="OrderEdit.aspx" PageLabel="销售管理 -&gt; 订单查询" />
</form>
</body>
</html>
