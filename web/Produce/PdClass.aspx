<%@ Page Language="C#" Inherits="WebApplication2.Produce_PdClass" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head><title>车间班组</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function OpenClass(id) {
  var r = fnOpenModWinSize('../Css/modalWin.htm?page=../Produce/PdClassEdit.aspx' + (id ? '?num=' + id : ''), '', 700, 480);
  afterDialog(r, 'txTemp2');
}
function EditClass() {
  if (document.getElementById('txTemp').value == '') { alert('请选择班组！'); return; }
  OpenClass(document.getElementById('txTemp').value);
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txTemp2" runat="server" />
<input type="hidden" id="txClassID" runat="server" />
<h3>车间班组</h3>
<table width="100%">
<tr>
  <td valign="top" width="200"><ie:TreeView ID="TreeView1" runat="server" /></td>
  <td valign="top">
    班组编号 <asp:TextBox ID="txClassNO" runat="server" Width="90" />
    班组名称 <asp:TextBox ID="txClassName" runat="server" Width="90" />
    <asp:ImageButton ID="SearchImageButton" runat="server" AlternateText="查询" />
    <img id="NewImageButton" runat="server" alt="新增" onclick="OpenClass('')" />
    <img id="btnEdit" runat="server" alt="修改" onclick="EditClass()" />
    <asp:ImageButton ID="DelImageButton" runat="server" AlternateText="删除" />
    <kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" PageSize="15">
      <Columns>
        <asp:BoundColumn DataField="ClassNo" HeaderText="班组编号" />
        <asp:BoundColumn DataField="ClassID" Visible="false" />
        <asp:BoundColumn DataField="ClassName" HeaderText="班组名称" />
        <asp:BoundColumn DataField="ClassType" HeaderText="负责人" />
        <asp:BoundColumn DataField="Memo" HeaderText="备注" />
      </Columns>
    </kc:kDataGrid>
    <kc:kProcPage ID="KProcPage1" runat="server" />
  </td>
</tr>
</table>
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
