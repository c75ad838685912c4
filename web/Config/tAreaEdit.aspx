<%@ Page Language="C#" Inherits="Config_tAreaEdit" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>区域</title>
<base target="_self" />
<script src="../js/common.js"></script>
<script type="text/javascript">
function SaveClick() {
  if (Trim(document.getElementById('tbName').value) == '') { alert('区域名称不能为空！'); return false; }
  return true;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<asp:TextBox ID="R" runat="server" style="display:none" />
<asp:Label ID="lbID" runat="server" Visible="false" />
<asp:TextBox ID="tbEditID" runat="server" style="display:none" />
<table>
  <tr><td colspan="2"><b>区域</b></td></tr>
  <tr><td>上级区域</td><td><asp:TextBox ID="tbUpName" runat="server" ReadOnly="true" /> 编号 <asp:TextBox ID="tbID" runat="server" Width="50" /></td></tr>
  <tr><td>区域名称</td><td><asp:TextBox ID="tbName" runat="server" /></td></tr>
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
