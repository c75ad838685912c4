<%@ Page Language="C#" Inherits="Config_TDepartment" %>
<%@ Register TagPrefix="uc" TagName="TreeView" Src="~/Config/TreeView.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>部门档案</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
// 编辑部门：TDepartmentEdit.aspx?id=（0 为新增，带上当前公司：地址中的，或公司树中的第一家）
function fnEdit(id) {
  var s = location.search;
  if (!/[?&]pid=/.test(s)) { var a = document.querySelector('a[href*="TDepartment.aspx?pid="]'); if (a) s = a.getAttribute('href'); }
  var q = s.match(/[?&]pid=([^&]*)/), n = s.match(/[?&]pname=([^&]*)/);
  fnOpenModWin('../Css/modalWin.htm?page=../Config/TDepartmentEdit.aspx?id=' + id
    + (q ? '&pid=' + q[1] + '&pname=' + (n ? n[1] : '') : ''), '');
  afterDialogRun(function () { self.location.href = self.location.href; });
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%">
  <tr><td colspan="2"><b>部门档案</b></td></tr>
  <tr><td colspan="2">
    <xi:MouseImage ID="btnAdd" runat="server" AlternateText="新增" />
    <asp:ImageButton ID="Imagebutton1" runat="server" AlternateText="删除" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
  <tr>
    <td valign="top" width="200">公司<br /><uc:TreeView ID="TreeView2" runat="server" /></td>
    <td valign="top"><asp:Label ID="Label1" runat="server" /><br /><uc:TreeView ID="TreeView1" runat="server" /></td>
  </tr>
</table>
</form>
</body>
</html>
