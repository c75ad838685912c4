<%@ Page Language="C#" Inherits="Config_DocHeadEdit" %>
<%@ Register TagPrefix="ix" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>公文头</title>
<base target="_self" />
<script src="../js/common.js"></script>
<script type="text/javascript">
// 新增时公司取自公文头设置页当前的公司（?CompID=&CompName=）
window.onload = function () {
  var c = document.getElementById('txCompID'), q = location.search.match(/[?&]CompID=([^&]*)/), n = location.search.match(/[?&]CompName=([^&]*)/);
  if (c.value == '' && q) { c.value = decodeURIComponent(q[1]); document.getElementById('txCompName').value = n ? decodeURIComponent(n[1]) : ''; }
};
// 选择公司：列出公文头设置页公司树中的公司，输入其编号
function SelectComp() {
  var list = '', names = {}, o = window.opener || (window.dialogArguments && window.dialogArguments.window);
  try {
    var a = o.document.getElementsByTagName('a');
    for (var i = 0; i < a.length; i++) {
      var m = /DocHead\.aspx\?CompID=(\d+)$/.exec(a[i].getAttribute('href') || '');
      if (m) { names[m[1]] = a[i].innerText || a[i].textContent; list += m[1] + ' ' + names[m[1]] + '\n'; }
    }
  } catch (e) { }
  var id = prompt(list + '公司编号', document.getElementById('txCompID').value);
  if (id == null || Trim(id) == '') return;
  document.getElementById('txCompID').value = Trim(id);
  document.getElementById('txCompName').value = names[Trim(id)] || Trim(id);
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<ix:kPopupWin ID="KPopupWin1" runat="server" />
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txCompID" runat="server" />
<table>
  <tr><td colspan="2"><b>公文头</b></td></tr>
  <tr><td>公司</td><td><asp:TextBox ID="txCompName" runat="server" /> <input type="button" id="btnSelectComp" runat="server" value="选择" onclick="SelectComp()" /></td></tr>
  <tr><td>公文头名称</td><td><asp:TextBox ID="txDocHeadName" runat="server" Width="260" /></td></tr>
  <tr><td colspan="2">
    <ix:xMouseImage ID="btnSave" runat="server" AlternateText="保存" OnClick="btnSave_Click1" />
    <input type="button" value="关闭" onclick="window.close();" />
  </td></tr>
</table>
</form>
</body>
</html>
