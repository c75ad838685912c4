<%@ Page Language="C#" Inherits="Customer_KeepFeeShow" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>维护费用</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<table>
  <tr><td>客户</td><td><asp:TextBox ID="tbCustName" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>经办人</td><td><asp:TextBox ID="tbEmpName" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>费用类型</td><td><asp:TextBox ID="tbTypeName" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>金额</td><td><asp:TextBox ID="tbKeepMoney" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>收款方式</td><td><asp:TextBox ID="tbPayType" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>日期</td><td><asp:TextBox ID="tbTime" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>状态</td><td><asp:TextBox ID="tbStates" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>说明</td><td><asp:TextBox ID="tbContent" runat="server" ReadOnly="true" TextMode="MultiLine" Rows="4" Columns="40" /></td></tr>
  <tr><td colspan="2"><xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" /></td></tr>
</table>
</form>
</body>
</html>
