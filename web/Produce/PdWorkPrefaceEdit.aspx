<%@ Page Language="C#" Inherits="Produce_PdWorkPrefaceEdit" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产工序定义</title><script src="../js/common.js"></script>
<script type="text/javascript">
function SelectEq() {
  Pick('../Css/modalWin.htm?page=../Aspx/SelectEquipmentsDoc.aspx?IsSingle=0', function (r) {
    var a = r.split('|');
    document.getElementById('txEqID').value = a[0]; document.getElementById('txEqName').value = a[2];
  });
}
</script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txEqID" runat="server" />
<h4><asp:Label ID="labSheetName" runat="server" /></h4>
<table>
  <tr><td>工序编号</td><td><asp:TextBox ID="txPrefaceNO" runat="server" /></td>
      <td>工序名称</td><td><asp:TextBox ID="txPrefaceName" runat="server" /></td></tr>
  <tr><td>工作中心</td><td><asp:TextBox ID="txWCenter" runat="server" /></td>
      <td>关键工序</td><td><asp:TextBox ID="txKey" runat="server" /></td></tr>
  <tr><td>排队时间</td><td><asp:TextBox ID="txQTime" runat="server" /></td>
      <td>准备时间</td><td><asp:TextBox ID="txPTime" runat="server" /></td></tr>
  <tr><td>等待时间</td><td><asp:TextBox ID="txWTime" runat="server" /></td>
      <td>加工时间</td><td><asp:TextBox ID="txJTime" runat="server" /></td></tr>
  <tr><td>传送时间</td><td><asp:TextBox ID="txLTime" runat="server" /></td>
      <td>设备</td><td><asp:TextBox ID="txEqName" runat="server" ReadOnly="true" /> <input type="button" value="选择" onclick="SelectEq();" /></td></tr>
  <tr><td>备注</td><td colspan="3"><asp:TextBox ID="txMemo" runat="server" Width="300" /></td></tr>
</table>
<asp:ImageButton ID="SaveImageButton" runat="server" AlternateText="保存" />
<img alt="关闭" onclick="window.close();" />
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="250" Height="200" />
</form>
</body>
</html>
