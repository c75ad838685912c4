<%@ Page Language="C#" Inherits="Customer_BackShow" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>客户返点</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="R" value="" />
<table>
  <tr><td>客户</td><td><asp:TextBox ID="tbCustName" runat="server" ReadOnly="true" /><asp:TextBox ID="tbCustID" runat="server" style="display:none" /></td>
      <td>年份</td><td><asp:TextBox ID="tbYear" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>销售额</td><td><asp:TextBox ID="tbSellMoney" runat="server" ReadOnly="true" /></td><td>基本定额</td><td><asp:TextBox ID="tbBaseMoney" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>返点率(%)</td><td><asp:TextBox ID="tbRate" runat="server" ReadOnly="true" /></td><td>返点金额</td><td><asp:TextBox ID="tbBackMoney" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>开始日期</td><td><asp:TextBox ID="tbSTime" runat="server" ReadOnly="true" /></td><td>结束日期</td><td><asp:TextBox ID="tbETime" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>返点日期</td><td><asp:TextBox ID="tbRTime" runat="server" ReadOnly="true" /></td><td></td><td></td></tr>
  <tr><td>付款人</td><td><asp:TextBox ID="tbSendMan" runat="server" /></td><td>领取人</td><td><asp:TextBox ID="tbGetMan" runat="server" /></td></tr>
  <tr><td>备注</td><td colspan="3"><asp:TextBox ID="tbMemo" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
  <tr><td colspan="4">
    <kc:xMouseImage ID="ibnSave" runat="server" AlternateText="保存" />
    <xi:MouseImage ID="ibtnDel" runat="server" AlternateText="删除" />
    <asp:Button ID="btnAddPay" runat="server" Text="冲帐" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
    <span style="display:none"><asp:Label ID="lbID" runat="server" /></span>
  </td></tr>
</table>
</form>
</body>
</html>
