<%@ Page Language="C#" Inherits="Power_ModelEdit" %>
<html>
<head><title>模块编辑</title>
<script type="text/javascript">
function SaveClick() {
  if (document.getElementById('tbCoding').value.replace(/\s/g, '') == '') { alert('编码不能为空！'); return false; }
  if (document.getElementById('tbName').value.replace(/\s/g, '') == '') { alert('名称不能为空！'); return false; }
  return true;
}
function fnClose() { window.returnValue = document.getElementById('R').value; window.close(); }
</script>
</head>
<body>
<form id="Form1" runat="server">
<table>
  <tr><td colspan="2"><b>模块</b> <asp:Label ID="lbID" runat="server" Visible="false" /></td></tr>
  <tr><td>上级模块编码：</td><td><asp:TextBox ID="tbID" runat="server" /></td></tr>
  <tr><td>上级模块名称：</td><td><asp:TextBox ID="tbUpName" runat="server" /></td></tr>
  <tr><td>编码：</td><td><asp:TextBox ID="tbCoding" runat="server" /></td></tr>
  <tr><td>名称：</td><td><asp:TextBox ID="tbName" runat="server" /></td></tr>
  <tr><td colspan="2">
    <asp:ImageButton ID="ibnSave" runat="server" AlternateText="保存" />
    <asp:ImageButton ID="ibnEdit" runat="server" AlternateText="修改" Visible="false" />
    <input type="button" value="关闭" onclick="fnClose();" />
    <asp:TextBox ID="R" runat="server" style="display:none" />
  </td></tr>
</table>
</form>
</body>
</html>
