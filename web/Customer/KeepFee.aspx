<%@ Page Language="C#" Inherits="Customer_KeepFee" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<html>
<head><title>维护费用</title><script src="../js/common.js"></script>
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
function SelectEmp() {
  var r = fnOpenModWinM('../js/modalWin.htm?page=../Customer/EmpSearch.aspx', 'EmpSearch');
  if (r) { var a = String(r).split(','); document.all.tbEmpID.value = a[0]; document.all.tbEmpName.value = a[1]; }
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="Label1" runat="server" Text="维护费用" /> <asp:Label ID="lblMessage" runat="server" Text="添加" />
<table>
  <tr><td>客户</td><td><asp:TextBox ID="tbCustName" runat="server" ReadOnly="true" /><input type="button" value="..." onclick="SelectCust()" />
    <asp:TextBox ID="tbCustID" runat="server" style="display:none" /></td></tr>
  <tr><td>经办人</td><td><asp:TextBox ID="tbEmpName" runat="server" /><input type="button" value="..." onclick="SelectEmp()" />
    <asp:TextBox ID="tbEmpID" runat="server" style="display:none" /></td></tr>
  <tr><td>费用类型</td><td><asp:DropDownList ID="ddlTypeName" runat="server" /></td></tr>
  <tr><td>金额</td><td><asp:TextBox ID="tbKeepMoney" runat="server" /></td></tr>
  <tr><td>收款方式</td><td><asp:DropDownList ID="ddlPayType" runat="server" /></td></tr>
  <tr><td>日期</td><td><cc:DatePicker ID="tbTime" runat="server" /></td></tr>
  <tr><td>说明</td><td><asp:TextBox ID="tbContent" runat="server" TextMode="MultiLine" Rows="4" Columns="40" /></td></tr>
  <tr><td colspan="2">
    <xi:MouseImage ID="ibnSave" runat="server" AlternateText="保存" />
    <xi:MouseImage ID="ibnEdit" runat="server" AlternateText="修改" Visible="false" />
    <xi:MouseImage ID="btnCheck" runat="server" AlternateText="审核" Visible="false" />
    <xi:MouseImage ID="ibtnDel" runat="server" AlternateText="删除" Visible="false" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
    <asp:TextBox ID="R" runat="server" style="display:none" /><span style="display:none"><asp:Label ID="lbID" runat="server" /></span>
  </td></tr>
</table>
</form>
</body>
</html>
