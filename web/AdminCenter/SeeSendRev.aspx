<%@ Page Language="C#" Inherits="AdminCenter_SeeSendRev" %>
<html>
<head><title>公文</title><script src="../js/common.js"></script>
<script type="text/javascript">
function SelectED() {
  if (document.all.txDocTitle.value == '') { alert('请输入公文标题！'); return false; }
  return true;
}
function SelectEmp() {
  document.all.txSendToHidden.value = fnOpenModWinM('../Css/modalWin.htm?page=../Customer/EmpSearch.aspx?MoreCheck=1', 'EmpSearch');
}
function SelectDep() {
  document.all.txdepid.value = fnOpenModWinM('../Css/modalWin.htm?page=../Aspx/SelectDepartment.aspx?IsSingle=1', 'SelectDep');
}
function SeeAnswerClick() {
  fnOpenModWinL1('../Css/modalWin.htm?page=../AdminCenter/ReInfo.aspx?receiveAnswer=0&docid=' + document.all.txDocID.value, 'ReInfo');
}
</script>
</head>
<body>
<form id="Form1" runat="server" enctype="multipart/form-data">
<input type="hidden" id="txDocID" runat="server" /><input type="hidden" id="txAttach" runat="server" /><input type="hidden" id="txSendToHidden" runat="server" /><input type="hidden" id="txdepid" runat="server" />
<table>
  <tr><td>公文头</td><td colspan="3"><asp:TextBox ID="txDocHead" runat="server" Width="300" /></td></tr>
  <tr><td>文号</td><td><asp:TextBox ID="txDocNO" runat="server" ReadOnly="true" /></td><td>标题</td><td><asp:TextBox ID="txDocTitle" runat="server" ReadOnly="true" Width="300" /></td></tr>
  <tr><td id="TDObject" runat="server">主送 <asp:TextBox ID="txObject" runat="server" /></td>
      <td id="TDObject1" runat="server">抄送 <asp:TextBox ID="txObject1" runat="server" /></td>
      <td id="TDObject2" runat="server" colspan="2">抄报 <asp:TextBox ID="txObject2" runat="server" /></td></tr>
  <tr><td id="TDRev" runat="server" colspan="4">接收人 <asp:TextBox ID="txRevPerson" runat="server" Width="400" /><input type="button" id="btnSelectEmp" runat="server" value="选择人员" onclick="SelectEmp();" /></td></tr>
  <tr><td id="TDDep" runat="server" colspan="4">接收部门 <asp:TextBox ID="txDep" runat="server" Width="400" /><input type="button" id="btnSelectDep" runat="server" value="选择部门" onclick="SelectDep();" /></td></tr>
  <tr><td>拟稿人</td><td><asp:TextBox ID="txWritePerson" runat="server" ReadOnly="true" /></td><td>时间</td><td><asp:TextBox ID="txWriteTime" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>正文</td><td colspan="3"><asp:TextBox ID="txContent" runat="server" ReadOnly="true" TextMode="MultiLine" Rows="10" Columns="70" /></td></tr>
  <tr><td>附件</td><td colspan="3"><asp:Label ID="lbImg" runat="server" /></td></tr>
  <tr><td id="TDUpFile" runat="server" colspan="4"><input type="file" id="file" runat="server" /> <asp:Button ID="btnUpFile" runat="server" Text="上传" /></td></tr>
  <tr><td id="TDSend" runat="server" colspan="4">
    <asp:ImageButton ID="btnSend" runat="server" AlternateText="发布" />
    <asp:ImageButton ID="btnDel" runat="server" AlternateText="删除" />
    <img id="SeeAnswer" runat="server" alt="查看回复" src="../Images/answer.gif" onclick="SeeAnswerClick()" />
    <input type="button" value="关闭" onclick="window.close();" />
  </td></tr>
</table>
</form>
</body>
</html>
