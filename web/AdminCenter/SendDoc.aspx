<%@ Page Language="C#" Inherits="AdminCenter_SendDoc" %>
<html>
<head><title>撰写公文</title><script src="../js/common.js"></script>
<script type="text/javascript">
function SelectED() {
  if (document.all.txTitle.value == '') { alert('请输入公文标题！'); return false; }
  return true;
}
function SelectEmp() {
  document.all.txSendToHidden.value = fnOpenModWinM('../Css/modalWin.htm?page=../Customer/EmpSearch.aspx?MoreCheck=1', 'EmpSearch');
}
function SelectDep() {
  document.all.txDepID.value = fnOpenModWinM('../Css/modalWin.htm?page=../Aspx/SelectDepartment.aspx?IsSingle=1', 'SelectDep');
}
function SelectDocHead() {
  var r = fnOpenModWinM('../Css/modalWin.htm?page=../Aspx/SelectDocHead.aspx?IsSingle=0', 'DocHead');
  if (r) { var a = String(r).split('|'); document.all.txDocHeadID.value = a[0]; document.all.txDocHead.value = a[2]; }
}
</script>
</head>
<body>
<form id="Form1" runat="server" enctype="multipart/form-data">
<input type="hidden" id="txAttach" runat="server" /><input type="hidden" id="txDepID" runat="server" /><input type="hidden" id="txSendToHidden" runat="server" /><input type="hidden" id="txDocHeadID" runat="server" />
<table>
  <tr><td>公文头</td><td colspan="3"><asp:TextBox ID="txDocHead" runat="server" Width="300" /><input type="button" id="btnSelectDocHead" runat="server" value="..." onclick="SelectDocHead()" /> <asp:Label ID="lab" runat="server" /></td></tr>
  <tr><td>文号</td><td><asp:TextBox ID="txDocNO1" runat="server" /></td><td>标题</td><td><asp:TextBox ID="txTitle" runat="server" Width="300" /></td></tr>
  <tr><td>主送</td><td><asp:TextBox ID="txObject" runat="server" /></td><td>抄送</td><td><asp:TextBox ID="txObject1" runat="server" /></td></tr>
  <tr><td>抄报</td><td colspan="3"><asp:TextBox ID="txObject2" runat="server" /></td></tr>
  <tr><td>接收人</td><td colspan="3"><asp:TextBox ID="txSendTo" runat="server" Width="400" /><input type="button" id="btnSelectEmp" runat="server" value="选择人员" onclick="SelectEmp();" /></td></tr>
  <tr><td>接收部门</td><td colspan="3"><asp:TextBox ID="txDep" runat="server" Width="400" /><input type="button" id="btnSelectDep" runat="server" value="选择部门" onclick="SelectDep();" /></td></tr>
  <tr><td>拟稿人</td><td><asp:TextBox ID="txSendPerson" runat="server" ReadOnly="true" /></td><td>时间</td><td><asp:TextBox ID="txSendDate" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>正文</td><td colspan="3"><asp:TextBox ID="txContent" runat="server" TextMode="MultiLine" Rows="10" Columns="70" /></td></tr>
  <tr><td><asp:Label ID="labAttach" runat="server" Text="附件" /></td><td colspan="3"><input type="file" id="file" runat="server" /> <asp:Button ID="btnUpFile" runat="server" Text="上传" /> <asp:Label ID="lbImg" runat="server" /></td></tr>
  <tr><td colspan="4">
    <asp:ImageButton ID="btnSend" runat="server" AlternateText="发布" />
    <asp:ImageButton ID="btnSaveToDraft" runat="server" AlternateText="存为草稿" />
    <asp:ImageButton ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
</table>
</form>
</body>
</html>
