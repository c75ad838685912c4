<%@ Page Language="C#" Inherits="Config_DocHead" %>
<%@ Register TagPrefix="ix" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head><title>公文头设置</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
// 当前公司（左边公司树中选中的）的名称
function CompName(id) {
  var a = document.getElementsByTagName('a');
  for (var i = 0; i < a.length; i++) {
    var m = /DocHead\.aspx\?CompID=(\d+)$/.exec(a[i].getAttribute('href') || '');
    if (m && m[1] == id) return a[i].innerText || a[i].textContent;
  }
  return '';
}
function AddHead() {
  var id = document.getElementById('txCompID').value;
  if (id == '') { alert('请先在左边选择公司！'); return; }
  var r = fnOpenModWinSize('../Css/modalWin.htm?page=../Config/DocHeadEdit.aspx?CompID=' + id + '&CompName=' + encodeURIComponent(CompName(id)), '', 500, 300);
  afterDialog(r, 'txDbClick');
}
function EditHead() {
  var id = document.getElementById('txTemp').value;
  if (id == '') { alert('请选择要修改的公文头！'); return; }
  var r = fnOpenModWinSize('../Css/modalWin.htm?page=../Config/DocHeadEdit.aspx?SheetID=' + id, '', 500, 300);
  afterDialog(r, 'txDbClick');
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<ix:kPopupWin ID="KPopupWin1" runat="server" />
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txCompID" runat="server" />
<input type="hidden" id="txDbClick" runat="server" />
<table width="100%">
<tr>
  <td id="TD1" runat="server" valign="top" width="180">公司<br /><ie:TreeView ID="TreeView1" runat="server" /></td>
  <td valign="top">
    <b>公文头设置</b>
    <img id="btnAdd" runat="server" alt="新增" onclick="AddHead()" />
    <img id="btnEdit" runat="server" alt="修改" onclick="EditHead()" />
    <ix:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" Width="100%" AllowPaging="true" PageSize="10">
      <PagerStyle Mode="NumericPages" />
      <Columns>
        <asp:BoundColumn DataField="DocHeadName" HeaderText="公文头" />
        <asp:BoundColumn DataField="DocHeadID" HeaderText="ID" />
        <asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除" />
        <asp:BoundColumn DataField="CompID" HeaderText="公司ID" />
      </Columns>
    </ix:kDataGrid>
  </td>
</tr>
</table>
</form>
</body>
</html>
