<%@ Page Language="C#" Inherits="Customer_ContractShow" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>客户合同</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<table>
  <tr><td>客户</td><td><asp:TextBox ID="tbCustName" runat="server" ReadOnly="true" /></td><td>合同编号</td><td><asp:TextBox ID="tbContCoding" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>合同名称</td><td><asp:TextBox ID="tbContName" runat="server" ReadOnly="true" /></td><td>金额</td><td><asp:TextBox ID="tbContMoney" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>开始日期</td><td><asp:TextBox ID="tbStartTime" runat="server" ReadOnly="true" /></td><td>结束日期</td><td><asp:TextBox ID="tbEndTime" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>签约人</td><td><asp:TextBox ID="tbManName" runat="server" ReadOnly="true" /></td><td>身份证号</td><td><asp:TextBox ID="tbBodyNo" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>地址</td><td><asp:TextBox ID="tbContAddress" runat="server" ReadOnly="true" /></td><td>电话</td><td><asp:TextBox ID="tbContTel" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>签约日期</td><td colspan="3"><asp:TextBox ID="tbSureTime" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>合同内容</td><td colspan="3"><asp:TextBox ID="tbContent" runat="server" ReadOnly="true" TextMode="MultiLine" Rows="5" Columns="60" /></td></tr>
  <tr><td>备注</td><td colspan="3"><asp:TextBox ID="tbMone" runat="server" ReadOnly="true" TextMode="MultiLine" Rows="2" Columns="60" /></td></tr>
  <tr><td colspan="4"><asp:Label ID="lbSlave1" runat="server" /> <asp:Label ID="lbSlave2" runat="server" /></td></tr>
  <tr><td colspan="4"><xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" /></td></tr>
</table>
</form>
</body>
</html>
