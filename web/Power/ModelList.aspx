<%@ Page Language="C#" Inherits="Power_ModelList" %>
<%@ Register TagPrefix="uc" TagName="TreeView" Src="~/Config/TreeView.ascx" %>
<html>
<head><title>模块管理</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
// a node's link and the add button open the module editor; the list is read again when it closes
function fnEdit(id) {
  var r = fnOpenModWinSize('ModelEdit.aspx?id=' + id + '&rand=' + Math.random(), 'model', 420, 300);
  var w = window.__lastDialog;
  if (!w) { if (r == 'ok') self.location.href = self.location.href; return; }
  window.__lastDialog = null;
  var t = setInterval(function () { if (w.closed) { clearInterval(t); self.location.href = self.location.href; } }, 300);
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<table width="100%">
  <tr><td><b>模块管理</b></td></tr>
  <tr><td>
    <input type="button" value="新增" onclick="fnEdit(0);" />
    <asp:ImageButton ID="imbDel" runat="server" AlternateText="删除" />
  </td></tr>
  <tr><td><uc:TreeView ID="TreeView1" runat="server" UrlType="JavaScript" /></td></tr>
</table>
</form>
</body>
</html>
