<%@ Page Language="C#" Inherits="Config_PowerEmpEdit" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>权限组</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function SaveClick() {
  if (document.getElementById('TextBox1').value.replace(/\s/g, '') == '') { alert('名称不能为空！'); return false; }
  return true;
}
// the employee picker returns the chosen EmpIDs, comma separated; the form then posts them in getNewProList
function MoreEmp() {
  window.onDialogClosed = function (v) { document.getElementById('getNewProList').value = v ? v : ''; };
  var r = fnOpenModWinM('../Customer/EmpSearch.aspx?MoreCheck=1&rand=' + Math.random(), 'emp');
  if (!window.__lastDialog) window.onDialogClosed(r);
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<table width="100%">
  <tr><td colspan="2"><b><asp:Label ID="Label3" runat="server" Text="新增" /><asp:Label ID="Label1" runat="server" /></b>
    <asp:Label ID="lbType" runat="server" Visible="false" /><asp:Label ID="lbPower" runat="server" Visible="false" /><asp:Label ID="lbID" runat="server" Visible="false" /></td></tr>
  <tr><td><asp:Label ID="Label2" runat="server" />名称：</td><td><asp:TextBox ID="TextBox1" runat="server" /></td></tr>
  <tr><td>状态：</td><td>
    <asp:RadioButtonList ID="RadioButtonList1" runat="server" RepeatDirection="Horizontal">
      <asp:ListItem Value="1" Text="使用" Selected="True" />
      <asp:ListItem Value="0" Text="禁用" />
    </asp:RadioButtonList></td></tr>
  <tr><td colspan="2">成员：<asp:Button ID="btnAddEmp" runat="server" Text="添加人员" UseSubmitBehavior="false" />
    <input type="hidden" id="getNewProList" name="getNewProList" value="" />
    <asp:DataGrid ID="dgEmpList" runat="server" AutoGenerateColumns="false" DataKeyField="EmpID" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="EmpNO" HeaderText="编号" />
        <asp:BoundColumn DataField="EmpName" HeaderText="姓名" />
        <asp:BoundColumn DataField="CompName" HeaderText="公司" />
        <asp:BoundColumn DataField="DeptName" HeaderText="部门" />
        <asp:ButtonColumn CommandName="Delete" Text="移除" HeaderText="操作" />
      </Columns>
    </asp:DataGrid></td></tr>
  <tr><td colspan="2">
    <xi:MouseImage ID="ImageButton1" runat="server" AlternateText="保存" />
    <xi:MouseImage ID="ibtnDel" runat="server" AlternateText="删除" Visible="false" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
    <asp:TextBox ID="R" runat="server" style="display:none" />
  </td></tr>
</table>
</form>
</body>
</html>
