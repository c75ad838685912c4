<%@ Page Language="C#" Inherits="Config_tArea" %>
<%@ Register TagPrefix="uc" TagName="TreeView" Src="~/Config/TreeView.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>区域档案</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
// 编辑区域：tAreaEdit.aspx?id=（0 为新增）
function fnEdit(id) {
  fnOpenModWin('../Css/modalWin.htm?page=../Config/tAreaEdit.aspx?id=' + id, '');
  afterDialogRun(function () { self.location.href = self.location.href; });
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%">
  <tr><td><b>区域档案</b></td></tr>
  <tr><td>
    <xi:MouseImage ID="btnAdd" runat="server" AlternateText="新增" />
    <xi:MouseImage ID="imbDel" runat="server" AlternateText="删除" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
  <tr><td valign="top"><uc:TreeView ID="TreeView1" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
