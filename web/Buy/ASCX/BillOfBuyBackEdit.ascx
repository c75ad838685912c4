<%@ Control Language="C#" Inherits="Buy_ASCX_BillOfBuyBackEdit" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<script type="text/javascript">
// a line's return money follows its return quantity at the line's price after discount; then the totals
function calMoney(num, factMoney, cancelNums, cancelMoney) {
  var n = parseFloat(document.getElementById(num).value) || 0;
  var f = parseFloat(document.getElementById(factMoney).value) || 0;
  var c = parseFloat(document.getElementById(cancelNums).value) || 0;
  document.getElementById(cancelMoney).value = n == 0 ? 0 : Math.round(f / n * c * 100) / 100;
  SumMoney(NumName, FactMoneyName, CancelNumsName, CancelMoneyName, SumNumName, SumFactMoneyName, SumCancelNumsName, SumCancelMoneyName);
}
// the total row holds the sums of the lines' quantity, money, return quantity and return money
function SumMoney(nums, factMoneys, cancelNums, cancelMoneys, sumNum, sumFactMoney, sumCancelNums, sumCancelMoney) {
  var pairs = [[nums, sumNum], [factMoneys, sumFactMoney], [cancelNums, sumCancelNums], [cancelMoneys, sumCancelMoney]];
  for (var i = 0; i < pairs.length; i++) {
    var ids = pairs[i][0] == '' ? [] : pairs[i][0].split(','), s = 0;
    for (var j = 0; j < ids.length; j++) s += parseFloat(document.getElementById(ids[j]).value) || 0;
    document.getElementById(pairs[i][1]).value = Math.round(s * 100) / 100;
  }
}
</script>
<h3 align="center"><asp:Label ID="lblSellCaption" runat="server" /></h3>
<p align="center"><asp:Label ID="lblGoodsType" runat="server" />　状态：<asp:Label ID="lblStatus" runat="server" />
  <asp:Image ID="imgCheck" runat="server" Visible="false" AlternateText="已审核" /></p>
<table width="100%">
<tr>
  <td>单据编号</td><td><asp:TextBox ID="txBillNo" runat="server" ReadOnly="true" /></td>
  <td>供应商</td><td><asp:TextBox ID="txCsrName" runat="server" ReadOnly="true" /></td>
  <td>采购日期</td><td><asp:TextBox ID="txSellDate" runat="server" ReadOnly="true" /></td>
</tr>
<tr>
  <td>电话</td><td><asp:TextBox ID="txCsrPhone" runat="server" ReadOnly="true" /></td>
  <td>地址</td><td><asp:TextBox ID="txCsrAddr" runat="server" ReadOnly="true" /></td>
  <td>采购员</td><td><asp:TextBox ID="txSellerName" runat="server" ReadOnly="true" /></td>
</tr>
<tr>
  <td>结算方式</td><td><asp:TextBox ID="txGatherType" runat="server" ReadOnly="true" /></td>
  <td>运输方式</td><td><asp:TextBox ID="txTransType" runat="server" ReadOnly="true" /></td>
  <td>退款方式</td><td><asp:DropDownList ID="ddlGatherType" runat="server" DataTextField="DataValue" DataValueField="DataID" /></td>
</tr>
<tr>
  <td>付款人</td><td><asp:TextBox ID="txPayouter" runat="server" /></td>
  <td>仓管员</td><td><asp:TextBox ID="txStoreMan" runat="server" /></td>
  <td>质检员</td><td><asp:TextBox ID="txQualityMan" runat="server" /></td>
</tr>
<tr><td>备注</td><td colspan="5"><asp:TextBox ID="txMemo" runat="server" Width="400" /></td></tr>
</table>
<asp:TextBox ID="txStatus" runat="server" style="display:none" Text="0" />
<asp:TextBox ID="txBillID" runat="server" style="display:none" Text="0" />
<asp:DataGrid ID="DgBillList" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" />
    <asp:TemplateColumn HeaderText="数量"><ItemTemplate><asp:TextBox ID="tbNum" runat="server" Width="60" ReadOnly="true" Text='<%# DataBinder.Eval(Container.DataItem, "Nums") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="Rate" HeaderText="折扣%" />
    <asp:TemplateColumn HeaderText="金额"><ItemTemplate><asp:TextBox ID="tbFactMoney" runat="server" Width="70" ReadOnly="true" Text='<%# DataBinder.Eval(Container.DataItem, "FactMoney") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="退货数量"><ItemTemplate><asp:TextBox ID="tbCancelNums" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "CancelNums") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="退款金额"><ItemTemplate><asp:TextBox ID="tbCancelMoney" runat="server" Width="70" Text='<%# DataBinder.Eval(Container.DataItem, "CancelMoney") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="经办人"><ItemTemplate><asp:TextBox ID="tbCancelMan" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "CancelMan") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="退货原因"><ItemTemplate><asp:TextBox ID="tbCancelReason" runat="server" Width="100" Text='<%# DataBinder.Eval(Container.DataItem, "CancelReason") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="CancelStatus" HeaderText="出库" Visible="false" />
  </Columns>
</asp:DataGrid>
<p>制单人：<asp:Label ID="LblMakelMan" runat="server" />　审核人：<asp:Label ID="LblCheckMan" runat="server" /></p>
<asp:Panel ID="lblRelative" runat="server" Visible="false"><asp:Label ID="lblPutIn" runat="server" Text="出库单：" Visible="false" />
  <asp:DataList ID="dlPutInNo" runat="server" RepeatDirection="Horizontal" Visible="false">
    <ItemTemplate><a href='../BillPrint/BillOfTakeOutPrint.aspx?id=<%# DataBinder.Eval(Container.DataItem, "BillOfTakeoutID") %>' target="_blank"><%# DataBinder.Eval(Container.DataItem, "BillNO") %></a></ItemTemplate>
  </asp:DataList>
</asp:Panel>
<p>
  <xi:MouseImage ID="miSave" runat="server" AlternateText="申请退货" Visible="false" />
  <xi:MouseImage ID="miCheck" runat="server" AlternateText="审核退货" Visible="false" />
  <xi:MouseImage ID="miPrint" runat="server" AlternateText="打印" Visible="false" />
  <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
</p>
