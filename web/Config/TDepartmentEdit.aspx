<%@ Page Language="C#" Inherits="Config_TDepartmentEdit" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>部门</title>
<base target="_self" />
<script src="../js/common.js"></script>
<script type="text/javascript">
function SaveClick() {
  if (Trim(document.getElementById('tbComID').value) == '') { alert('请填写所属公司！'); return false; }
  if (Trim(document.getElementById('tbDeptName').value) == '') { alert('部门名称不能为空！'); return false; }
  return true;
}
// 新增时所属公司取自部门档案页当前的公司（?pid=&pname=）
window.onload = function () {
  var c = document.getElementById('tbComID'), q = location.search.match(/[?&]pid=([^&]*)/), n = location.search.match(/[?&]pname=([^&]*)/);
  if (c.value == '' && q) { c.value = decodeURIComponent(q[1]); document.getElementById('tbComName').value = n ? decodeURIComponent(n[1]) : ''; }
};
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<asp:TextBox ID="R" runat="server" style="display:none" />
<asp:Label ID="lbID" runat="server" Visible="false" />
<table>
  <tr><td colspan="2"><b>部门</b></td></tr>
  <tr><td>所属公司</td><td><asp:TextBox ID="tbComName" runat="server" /> 编号 <asp:TextBox ID="tbComID" runat="server" Width="50" /></td></tr>
  <tr><td>上级部门</td><td><asp:TextBox ID="tbDeptUpName" runat="server" ReadOnly="true" /> 编号 <asp:TextBox ID="tbDeptUpID" runat="server" Width="50" /></td></tr>
  <tr><td>部门编号</td><td><asp:TextBox ID="TbDeptNo" runat="server" /></td></tr>
  <tr><td>部门名称</td><td><asp:TextBox ID="tbDeptName" runat="server" /></td></tr>
  <tr><td>负责人</td><td><asp:TextBox ID="tbDeptMan" runat="server" /></td></tr>
  <tr><td>电话</td><td><asp:TextBox ID="tbDeptTel" runat="server" /></td></tr>
  <tr><td colspan="2">
    <xi:MouseImage ID="ibnSave" runat="server" AlternateText="保存" />
    <xi:MouseImage ID="ibnEdit" runat="server" AlternateText="修改" Visible="false" />
    <xi:MouseImage ID="ibtnDel" runat="server" AlternateText="删除" Visible="false" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
</table>
</form>
</body>
</html>
