<%@ Page Language="C#" Inherits="erp.Finance.BillofFP" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>发票</title><script src="../js/common.js"></script>
<script type="text/javascript">
// 选择发票依据：选择器返回 "单据ID,单号"
function setBill(r) {
  if (!r) return;
  var a = String(r).split(',');
  document.getElementById('billofsellbuyid').value = a[0];
  if (a.length > 1) document.getElementById('txBillOfSellNo').value = a[1];
}
function fnSelBillOfSell() { setBill(fnOpenModWinL1('../Sell/SelectBillofSell.aspx', '')); }
function fnSelBillOfBuy() { setBill(fnOpenModWinL1('SelectBillofSell.aspx', '')); }
// 经手人：员工选择器（单选）返回 "员工ID|编号|姓名|…"
function doGetRetValue() {
  var r = fnOpenModWin('../Humanres/SelectCompEmployee.aspx?IsSingle=0', '');
  if (!r) return;
  var a = String(r).split('|');
  document.getElementById('empid').value = a[0];
  if (a.length > 2) document.getElementById('txtEmpName').value = a[2];
}
</script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="billofsellbuyid" runat="server" />
<input type="hidden" id="cusid" runat="server" />
<input type="hidden" id="empid" runat="server" />
<table width="100%">
  <tr><td colspan="4" align="center"><b><asp:Label ID="lblBillTitle" runat="server" />发票</b>
    <asp:Label ID="lblStatus" runat="server" /><asp:Image ID="imgCheck" runat="server" AlternateText="已审核" Visible="false" /></td></tr>
  <tr><td>发票号</td><td><asp:TextBox ID="txBillNO" runat="server" ReadOnly="true" /></td>
      <td>类型</td><td><asp:DropDownList ID="ddlTakeoutTypeID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTakeoutTypeID_SelectedIndexChanged">
        <asp:ListItem Value="0" Text="销售开票" /><asp:ListItem Value="1" Text="采购收票" />
      </asp:DropDownList></td></tr>
  <tr><td><asp:Label ID="lblSell" runat="server" Text="单据号" /></td>
      <td><asp:TextBox ID="txBillOfSellNo" runat="server" /><asp:ImageButton ID="btnQueryBillOfSell" runat="server" AlternateText="选择单据" /></td>
      <td>客户/供应商</td><td><asp:TextBox ID="txCusName" runat="server" ReadOnly="true" /></td></tr>
  <tr><td><asp:Label ID="Label1" runat="server" Text="单据金额" Visible="false" /></td><td><asp:TextBox ID="txfmoney" runat="server" ReadOnly="true" Visible="false" /></td>
      <td>未开金额</td><td><asp:TextBox ID="txWKJE" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>发票金额</td><td><asp:TextBox ID="txFPmoney" runat="server" /></td>
      <td><asp:Label ID="Label2" runat="server" Text="税率(%)" /></td><td><asp:TextBox ID="txSL" runat="server" Text="0" /></td></tr>
  <tr><td>经手人</td><td><asp:TextBox ID="txtEmpName" runat="server" /><asp:ImageButton ID="btnQueryPutinEmp" runat="server" AlternateText="选择经手人" /></td>
      <td>制单人</td><td><asp:TextBox ID="txMakeBillEmp" runat="server" ReadOnly="true" /></td></tr>
  <tr><td>审核人</td><td><asp:TextBox ID="txCheckMan" runat="server" ReadOnly="true" /></td><td></td><td></td></tr>
  <tr><td colspan="4">
    <asp:DataGrid ID="DgBillList" runat="server" AutoGenerateColumns="false" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="goodscode" HeaderText="编号" />
        <asp:BoundColumn DataField="goodsname" HeaderText="名称" />
        <asp:BoundColumn DataField="nums" HeaderText="数量" />
        <asp:BoundColumn DataField="price" HeaderText="单价" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="allmoney" HeaderText="金额" DataFormatString="{0:0.00}" />
      </Columns>
    </asp:DataGrid>
  </td></tr>
  <tr><td colspan="4" align="center">
    <xi:MouseImage ID="btnSave" runat="server" AlternateText="保存" />
    <xi:MouseImage ID="btnCheck" runat="server" AlternateText="审核" Visible="false" />
    <xi:MouseImage ID="btnDel" runat="server" AlternateText="删除" Visible="false" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
</table>
</form>
</body>
</html>
