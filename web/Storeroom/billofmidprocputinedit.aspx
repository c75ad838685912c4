<%@ Page Language="C#" Inherits="Storeroom_billofmidprocputinedit" %>
<html>
<head><title>半成品入库</title></head>
<body>
<form id="Form1" runat="server">
</form>
</body>
</html>
