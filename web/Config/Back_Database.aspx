<%@ Page Language="C#" Inherits="Config_Back_Database" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>数据备份</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table id="tb1" runat="server" width="100%">
  <tr><td colspan="2"><b>数据备份</b></td></tr>
  <tr><td>备份文件名</td><td><asp:TextBox ID="tbFileName" runat="server" />.bak <asp:Button ID="btnBack" runat="server" Text="备份" /></td></tr>
  <tr><td>备份文件</td><td><asp:DropDownList ID="ddlFileName" runat="server" /> <asp:Button ID="btnRestore" runat="server" Text="恢复" /></td></tr>
  <tr><td colspan="2"><asp:Label ID="lbDBList" runat="server" /></td></tr>
  <tr><td colspan="2"><xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" /></td></tr>
</table>
</form>
</body>
</html>
