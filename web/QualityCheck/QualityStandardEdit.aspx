<%@ Page Language="C#" Inherits="QualityCheck_QualityStandardEdit" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>质量检测标准</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function SelectProject() {
  Pick('../Css/modalWin.htm?page=../Aspx/SelectQcProject.aspx?DataID=' + document.getElementById('txparecp').value, function (r) { var a = String(r).split('|'); document.getElementById('txparecp').value = a[0]; document.getElementById('txProName').value = a[2]; });
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txparecp" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<table>
<tr><td>货品类别</td><td><asp:TextBox ID="txProName" runat="server" /><input type="button" id="btnSelect" runat="server" value="..." onclick="SelectProject()" /></td></tr>
<tr><td>检验项目</td><td><asp:TextBox ID="txcp" runat="server" /></td></tr>
<tr><td>检验标准</td><td><asp:TextBox ID="txcs" runat="server" Width="300" /></td></tr>
<tr><td>备注</td><td><asp:TextBox ID="txmemo" runat="server" Width="300" /></td></tr>
</table>
<asp:ImageButton ID="SaveImageButton" runat="server" AlternateText="保存" />
<input type="button" value="关闭" onclick="window.close()" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
