<%@ Page Language="C#" Inherits="Config_Comupdata" %>
<html>
<head><title>公司资料</title></head>
<body>
<form id="form1" runat="server">
<b>公司资料</b>
</form>
</body>
</html>
