<%@ Page Language="C#" Inherits="QualityCheck_QualityStandard" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head><title>质量检测标准</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function OpenStd(id) {
  var r = fnOpenModWinSize('../Css/modalWin.htm?page=../QualityCheck/QualityStandardEdit.aspx' + (id ? '?projectid=' + id : ''), '', 600, 320);
  afterDialog(r, 'txTemp2');
}
function EditStd() {
  if (document.getElementById('txTemp').value == '') { alert('请选择质检标准！'); return; }
  OpenStd(document.getElementById('txTemp').value);
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txTemp2" runat="server" />
<input type="hidden" id="txProjectID" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<table width="100%">
<tr>
  <td valign="top" width="200">货品类别<br /><ie:TreeView ID="TreeView1" runat="server" /></td>
  <td valign="top">
    检验项目 <asp:TextBox ID="txInputCP" runat="server" Width="120" />
    <asp:ImageButton ID="SearchImageButton" runat="server" AlternateText="查询" />
    <img id="NewImageButton" runat="server" alt="新增" onclick="OpenStd('')" />
    <img id="btnEdit" runat="server" alt="修改" onclick="EditStd()" />
    <asp:ImageButton ID="DelImageButton" runat="server" AlternateText="删除" />
    <kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" PageSize="15">
      <Columns>
        <asp:BoundColumn DataField="CheckProject" HeaderText="检验项目" />
        <asp:BoundColumn DataField="ProjectID" Visible="false" />
        <asp:BoundColumn DataField="CheckStandard" HeaderText="检验标准" />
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
