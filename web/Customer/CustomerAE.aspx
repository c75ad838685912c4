<%@ Page Language="C#" Inherits="Customer_CustomerAE" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>客户档案</title><script src="../js/common.js"></script>
<script type="text/javascript">
function SaveClick() {
  if (document.all.tbShortName.value == '' || document.all.tbFullName.value == '') { alert('请输入客户简称和全称！'); return false; }
  return true;
}
function SelectArea() {
  var r = fnOpenModWin('../js/modalWin.htm?page=../Customer/BackPoint.aspx?tName=tArea&tColName=AreaName&tKeyID=AreaID&tReKeyID=ParentAreaID', 'AreaModl');
  if (r) { var a = String(r).split(','); document.all.tbAreaID.value = a[0]; document.all.tbAreaName.value = a[1]; }
}
function SelectEmp() {
  var r = fnOpenModWinM('../js/modalWin.htm?page=../Customer/EmpSearch.aspx', 'EmpSearch');
  if (r) { var a = String(r).split(','); document.all.tbEmpID.value = a[0]; document.all.tbEmpName.value = a[1]; }
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<b><asp:Label ID="lblMessage" runat="server" Text="添加客户" /></b>
<table>
  <tr><td>编号</td><td><asp:TextBox ID="tbCustNO" runat="server" /></td><td>简称</td><td><asp:TextBox ID="tbShortName" runat="server" /></td></tr>
  <tr><td>全称</td><td colspan="3"><asp:TextBox ID="tbFullName" runat="server" Width="400" /></td></tr>
  <tr><td>区域</td><td><asp:TextBox ID="tbAreaName" runat="server" ReadOnly="true" /><input type="button" value="..." onclick="SelectArea()" /><asp:TextBox ID="tbAreaID" runat="server" style="display:none" /></td>
      <td>类别</td><td><asp:DropDownList ID="ddlCustType" runat="server" /></td></tr>
  <tr><td>运输方式</td><td><asp:DropDownList ID="ddlTransType" runat="server" /></td>
      <td>业务员</td><td><asp:TextBox ID="tbEmpName" runat="server" ReadOnly="true" /><input type="button" value="..." onclick="SelectEmp()" /><asp:TextBox ID="tbEmpID" runat="server" style="display:none" /></td></tr>
  <tr><td>客户类型</td><td><asp:DropDownList ID="ddlKind" runat="server"><asp:ListItem Value="0" Text="一般客户" /><asp:ListItem Value="1" Text="上报客户" /></asp:DropDownList></td>
      <td>订货时间</td><td><asp:TextBox ID="tbIndentTime" runat="server" /></td></tr>
  <tr><td>法人代表</td><td><asp:TextBox ID="tbCorporation" runat="server" /></td><td>法人手机</td><td><asp:TextBox ID="tbCorpMobile" runat="server" /></td></tr>
  <tr><td>联系人</td><td><asp:TextBox ID="tbLinkMan" runat="server" /></td><td>联系人手机</td><td><asp:TextBox ID="tbLinkMobile" runat="server" /></td></tr>
  <tr><td>电话1</td><td><asp:TextBox ID="tbTel1" runat="server" /></td><td>电话2</td><td><asp:TextBox ID="tbTel2" runat="server" /></td></tr>
  <tr><td>E-mail</td><td><asp:TextBox ID="tbEmail" runat="server" /></td><td>邮编</td><td><asp:TextBox ID="tbPost" runat="server" /></td></tr>
  <tr><td>传真</td><td><asp:TextBox ID="tbFax" runat="server" /></td><td>网址</td><td><asp:TextBox ID="tbHttp" runat="server" /></td></tr>
  <tr><td>联系地址</td><td><asp:TextBox ID="tbContactAdd" runat="server" /></td><td>送货地址</td><td><asp:TextBox ID="tbSendGoodsAdd" runat="server" /></td></tr>
  <tr><td>开户银行</td><td><asp:TextBox ID="tbBank" runat="server" /></td><td>银行账号</td><td><asp:TextBox ID="tbBankAccount" runat="server" /></td></tr>
  <tr><td>税号</td><td><asp:TextBox ID="tbRatepayingNO" runat="server" /></td><td></td><td></td></tr>
  <tr><td>信用天数</td><td><asp:TextBox ID="tbCreditDays" runat="server" /></td><td>信用额度</td><td><asp:TextBox ID="tbCreditMondy" runat="server" /></td></tr>
  <tr><td>备注</td><td colspan="3"><asp:TextBox ID="tbMemo" runat="server" TextMode="MultiLine" Rows="3" Columns="60" /></td></tr>
  <tr><td colspan="4">
    <xi:MouseImage ID="ibnSave" runat="server" AlternateText="保存" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
    <span style="display:none"><asp:Label ID="lbID" runat="server" /><asp:Label ID="lbCompID" runat="server" /></span>
  </td></tr>
</table>
</form>
</body>
</html>
