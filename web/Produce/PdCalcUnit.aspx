<%@ Page Language="C#" Inherits="Produce_PdCalcUnit" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>计件定额</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function OpenUnit(id) {
  var r = fnOpenModWinSize('../Css/modalWin.htm?page=../Produce/PdCalcUnitEdit.aspx' + (id ? '?CalcID=' + id : ''), '', 650, 300);
  afterDialog(r, 'txTemp2');
}
function EditUnit() {
  if (document.getElementById('txTemp').value == '') { alert('请选择产品！'); return; }
  OpenUnit(document.getElementById('txTemp').value);
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txTemp2" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<table>
<tr>
  <td>产品编号</td><td><asp:TextBox ID="txGoodsCode" runat="server" Width="100" /></td>
  <td>产品名称</td><td><asp:TextBox ID="txGoodsName" runat="server" Width="100" /></td>
  <td><asp:ImageButton ID="SearchImageButton" runat="server" AlternateText="查询" /></td>
</tr>
</table>
<img id="NewImageButton" runat="server" alt="新增" onclick="OpenUnit('')" />
<img id="btnEdit" runat="server" alt="修改" onclick="EditUnit()" />
<asp:ImageButton ID="DelImageButton" runat="server" AlternateText="删除" />
<img alt="打印" onclick="window.open('PdCalcUnitPrint.aspx')" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" PageSize="15">
  <Columns>
    <asp:BoundColumn DataField="GoodsCode" HeaderText="产品编号" />
    <asp:BoundColumn DataField="CalcID" Visible="false" />
    <asp:BoundColumn DataField="GoodsID" Visible="false" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="产品名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="Unit" HeaderText="单位" />
    <asp:BoundColumn DataField="Number" HeaderText="定额数量" DataFormatString="{0:0.####}" />
    <asp:BoundColumn DataField="CalcFee" HeaderText="计件单价" DataFormatString="{0:0.####}" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
