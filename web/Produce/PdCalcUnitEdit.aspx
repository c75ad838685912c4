<%@ Page Language="C#" Inherits="Produce_PdCalcUnitEdit" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>计件定额</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function $id(id) { return document.getElementById(id); }
function SelectGoods() {
  Pick('../Css/modalWin.htm?page=../Aspx/SelectProduct.aspx?IsSingle=0&GoodsType=all', function (r) {
    var a = r.split('|');
    $id('txGoodsID').value = a[0]; $id('txGoodsCode').value = a[1]; $id('txGoodsName').value = a[2];
    $id('txModel').value = a[3]; $id('txSpec').value = a[4]; $id('txUnit').value = a[5];
    __doPostBack('btnSelect', '');
  });
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txGoodsID" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<table>
<tr><td>产品名称</td><td><asp:TextBox ID="txGoodsName" runat="server" />
  <input type="button" id="btnSelect" runat="server" value="..." onclick="SelectGoods(); return;" /></td>
  <td>产品编号</td><td><asp:TextBox ID="txGoodsCode" runat="server" /></td></tr>
<tr><td>型号</td><td><asp:TextBox ID="txModel" runat="server" /></td>
  <td>规格</td><td><asp:TextBox ID="txSpec" runat="server" /></td></tr>
<tr><td>单位</td><td><asp:TextBox ID="txUnit" runat="server" /></td>
  <td>定额数量</td><td><asp:TextBox ID="txNumber" runat="server" /></td></tr>
<tr><td>计件单价</td><td><asp:TextBox ID="txCalcFee" runat="server" /></td>
  <td>备注</td><td><asp:TextBox ID="txMemo" runat="server" /></td></tr>
</table>
<asp:ImageButton ID="SaveImageButton" runat="server" AlternateText="保存" />
<input type="button" value="关闭" onclick="window.close()" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
