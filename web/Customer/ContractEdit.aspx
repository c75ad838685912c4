<%@ Page Language="C#" Inherits="Customer_ContractEdit" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<html>
<head><title>客户合同</title><script src="../js/common.js"></script>
<script type="text/javascript">
function SaveClick() {
  if (document.all.tbCustID.value == '') { alert('请选择客户！'); return false; }
  if (document.all.tbContCoding.value == '') { alert('请输入合同编号！'); return false; }
  return true;
}
function SelectCust() {
  var r = fnOpenModWinM('../js/modalWin.htm?page=../Customer/CustSearch.aspx', 'CustSearch');
  if (r) { var a = String(r).split(','); document.all.tbCustID.value = a[0]; document.all.tbCustName.value = a[1]; }
}
</script>
</head>
<body>
<form id="Form1" runat="server" enctype="multipart/form-data">
<table>
  <tr><td>客户</td><td><asp:TextBox ID="tbCustName" runat="server" ReadOnly="true" /><input type="button" value="..." onclick="SelectCust()" />
    <asp:TextBox ID="tbCustID" runat="server" style="display:none" /></td>
    <td>合同编号</td><td><asp:TextBox ID="tbContCoding" runat="server" /></td></tr>
  <tr><td>合同名称</td><td><asp:TextBox ID="tbContName" runat="server" /></td><td>金额</td><td><asp:TextBox ID="tbContMoney" runat="server" /></td></tr>
  <tr><td>开始日期</td><td><cc:DatePicker ID="dpStartTime" runat="server" /></td><td>结束日期</td><td><cc:DatePicker ID="dpEndTime" runat="server" /></td></tr>
  <tr><td>签约人</td><td><asp:TextBox ID="tbManName" runat="server" /></td><td>身份证号</td><td><asp:TextBox ID="tbBodyNo" runat="server" /></td></tr>
  <tr><td>地址</td><td><asp:TextBox ID="tbContAddress" runat="server" /></td><td>电话</td><td><asp:TextBox ID="tbContTel" runat="server" /></td></tr>
  <tr><td>签约日期</td><td colspan="3"><cc:DatePicker ID="dpSureTime" runat="server" /></td></tr>
  <tr><td>合同内容</td><td colspan="3"><asp:TextBox ID="tbContent" runat="server" TextMode="MultiLine" Rows="5" Columns="60" /></td></tr>
  <tr><td>备注</td><td colspan="3"><asp:TextBox ID="tbMone" runat="server" TextMode="MultiLine" Rows="2" Columns="60" /></td></tr>
  <tr><td>附件1</td><td><input type="file" id="fileSlave1" runat="server" /> <asp:Label ID="lbSlave1" runat="server" /></td>
      <td>附件2</td><td><input type="file" id="fileSlave2" runat="server" /> <asp:Label ID="lbSlave2" runat="server" /></td></tr>
  <tr><td colspan="4">
    <xi:MouseImage ID="ibnSave" runat="server" AlternateText="保存" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
    <span style="display:none"><asp:Label ID="lbID" runat="server" /></span>
  </td></tr>
</table>
</form>
</body>
</html>
