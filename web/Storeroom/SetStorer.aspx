<%@ Page Language="C#" Inherits="Storeroom_SetStorer" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>设置库管员</title></head>
<body>
<form id="Form1" runat="server">
<h4>设置库管员</h4>
库管员 <asp:TextBox ID="txStorer" runat="server" />
<xi:MouseImage ID="btnSave" runat="server" AlternateText="保存" />
<xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
</form>
</body>
</html>
