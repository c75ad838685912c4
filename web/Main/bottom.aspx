<%@ Page Language="C#" Inherits="Bottom" %>
<html>
<body style="margin:2px">
<form id="Form1" runat="server">
公司：<asp:Label ID="lblCompName" runat="server" /> &nbsp; 部门：<asp:Label ID="lblDeptName" runat="server" /> &nbsp; 用户：<asp:Label ID="lblUserName" runat="server" />
</form>
</body>
</html>
