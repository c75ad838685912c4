<%@ Page Language="C#" Inherits="Com.Beldador.Control.Customer_CustPayPrice" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>期初应收</title><script src="../js/common.js"></script>
<script type="text/javascript">
function SaveClick() {
  if (document.all.tbCustID.value == '') { alert('请选择客户！'); return false; }
  if (isNaN(parseFloat(document.all.tbKeepMoney.value))) { alert('请输入正确的金额！'); return false; }
  return true;
}
function SelectCust() {
  var r = fnOpenModWinM('../js/modalWin.htm?page=../Customer/CustSearch.aspx', 'CustSearch');
  if (r) { var a = String(r).split(','); document.all.tbCustID.value = a[0]; document.all.tbCustName.value = a[1]; }
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="Label1" runat="server" Text="客户期初应收" /> <asp:Label ID="lblMessage" runat="server" />
<table>
  <tr><td>客户</td><td><asp:TextBox ID="tbCustName" runat="server" ReadOnly="true" /><input type="button" value="..." onclick="SelectCust()" />
    <asp:TextBox ID="tbCustID" runat="server" style="display:none" /></td></tr>
  <tr><td>应收金额</td><td><asp:TextBox ID="tbKeepMoney" runat="server" /></td></tr>
  <tr><td colspan="2"><xi:MouseImage ID="ibnSave" runat="server" AlternateText="保存" /> <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" /></td></tr>
</table>
</form>
</body>
</html>
