<%@ Page Language="C#" Inherits="Config_TCompany" %>
<%@ Register TagPrefix="uc" TagName="TreeView" Src="~/Config/TreeView.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>公司档案</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
// 编辑公司：CompDoc.aspx（ID 为 0 时新增：打开公司档案后用“添加同级/下级”）
function fnEdit(id) {
  fnOpenModWinM('../Css/modalWin.htm?page=../Config/CompDoc.aspx' + (id && id != '0' ? '?ID=' + id : ''), '');
  afterDialogRun(function () { self.location.href = self.location.href; });
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<table width="100%">
  <tr><td><b>公司档案</b></td></tr>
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
