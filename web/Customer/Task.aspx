<%@ Page Language="C#" Inherits="Customer_Task" %>
<%@ Register TagPrefix="uc" TagName="TaskAdd" Src="~/Customer/TaskAdd.ascx" %>
<html>
<head><title>任务额</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<uc:TaskAdd ID="TaskAdd1" runat="server" />
</form>
</body>
</html>
