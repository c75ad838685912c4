<%@ Page Language="C#" Inherits="Produce_PdCar" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head><title>车间设置</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
// the move button posts once a workshop is picked
function SelectCar() {
  var e = window.event; if (e && e.preventDefault) e.preventDefault();
  Pick('../Css/modalWin.htm?page=../Aspx/SelectCarProject.aspx?ID=' + document.getElementById('txID').value, function (r) {
    document.getElementById('txMove').value = r.split('|')[0]; __doPostBack('btnMove', '');
  });
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txID" runat="server" />
<input type="hidden" id="txParentID" runat="server" />
<input type="hidden" id="txMove" runat="server" />
<input type="hidden" id="txStatus" runat="server" />
<h3>车间设置</h3>
<table width="100%">
<tr>
  <td valign="top" width="220"><ie:TreeView ID="TreeView1" runat="server" /></td>
  <td valign="top">
    <table>
      <tr><td>车间名称</td><td><asp:TextBox ID="txCarName" runat="server" /></td></tr>
      <tr><td>负责人</td><td><asp:TextBox ID="txManger" runat="server" /></td></tr>
      <tr><td>备注</td><td><asp:TextBox ID="txMemo" runat="server" Width="300" /></td></tr>
    </table>
    <asp:ImageButton ID="btnEditTop" runat="server" AlternateText="增加上一级" />
    <asp:ImageButton ID="btnEditUp" runat="server" AlternateText="增加同一级" />
    <asp:ImageButton ID="btnEditDown" runat="server" AlternateText="增加下一级" />
    <xi:MouseImage ID="btnSave" runat="server" AlternateText="保存" />
    <asp:ImageButton ID="btnMove" runat="server" AlternateText="移动" />
    <xi:MouseImage ID="btnDel" runat="server" AlternateText="删除" />
  </td>
</tr>
</table>
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
