<%@ Page Language="C#" Inherits="Customer_SMSSend" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>客户短信</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<table>
  <tr><td>客户</td><td><asp:TextBox ID="tbCustName" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>手机</td><td><asp:TextBox ID="tbMobile" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>短信内容</td><td><asp:TextBox ID="tbContent" runat="server" TextMode="MultiLine" Rows="5" Columns="50" /></td></tr>
  <tr><td colspan="2">
    <xi:MouseImage ID="ibnSave" runat="server" AlternateText="发送" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
    <span style="display:none"><asp:Label ID="lbCustID" runat="server" /></span>
  </td></tr>
</table>
</form>
</body>
</html>
