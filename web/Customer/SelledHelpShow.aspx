<%@ Page Language="C#" Inherits="Customer_SelledHelpShow" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>售后服务</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<table>
  <tr><td>客户</td><td><asp:TextBox ID="tbCustName" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>主题</td><td><asp:TextBox ID="tbTitle" runat="server" ReadOnly="true" Width="300" /></td></tr>
  <tr><td>服务日期</td><td><asp:TextBox ID="tbTime" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>参与人</td><td><asp:TextBox ID="tbJoinMan" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>记录人</td><td><asp:TextBox ID="tbLogMan" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>内容</td><td><asp:TextBox ID="tbContent" runat="server" ReadOnly="true" TextMode="MultiLine" Rows="6" Columns="50" /></td></tr>
  <tr><td colspan="2"><xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" /></td></tr>
</table>
</form>
</body>
</html>
