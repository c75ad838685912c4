<%@ Page Language="C#" Inherits="Config_BaseDataEdit" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>基础数据</title>
<base target="_self" />
<script src="../js/common.js"></script>
<script type="text/javascript">
function SaveClick() {
  if (document.getElementById('TextBox1').value.replace(/\s/g, '') == '') { alert('名称不能为空！'); return false; }
  return true;
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<table>
  <tr><td colspan="2"><b><asp:Label ID="Label1" runat="server" /></b><asp:Label ID="lbType" runat="server" Visible="false" /></td></tr>
  <tr><td>名称：</td><td><asp:TextBox ID="TextBox1" runat="server" /></td></tr>
  <tr><td>状态：</td><td>
    <asp:RadioButtonList ID="RadioButtonList1" runat="server" RepeatDirection="Horizontal">
      <asp:ListItem Value="1" Text="使用" Selected="True" />
      <asp:ListItem Value="0" Text="禁用" />
    </asp:RadioButtonList></td></tr>
  <tr><td colspan="2">
    <xi:MouseImage ID="ImageButton1" runat="server" AlternateText="保存" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
    <asp:TextBox ID="R" runat="server" style="display:none" />
  </td></tr>
</table>
</form>
</body>
</html>
