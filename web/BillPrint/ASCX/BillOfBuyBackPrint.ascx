<%@ Control Language="C#" Inherits="BillPrint_ASCX_BillOfBuyBackPrint" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<asp:Label ID="lblCaption" runat="server" />
<p><xi:MouseImage ID="miPreview" runat="server" AlternateText="预览" />
<xi:MouseImage ID="miPrintSetup" runat="server" AlternateText="打印设置" />
<xi:MouseImage ID="miPrint" runat="server" AlternateText="打印" />
<xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" /></p>
<table width="100%">
<tr><td><asp:Image ID="imgLogo" runat="server" AlternateText="" /></td>
  <td align="center"><h3><asp:Label ID="lblTitle" runat="server" /></h3></td>
  <td align="right">No. <asp:Label ID="lblOrderNo" runat="server" /><br /><img id="imgBarCard" runat="server" alt="" /></td></tr>
</table>
<table width="100%">
<tr>
  <td>供应商</td><td><asp:TextBox ID="txCustomerName" runat="server" ReadOnly="true" /></td>
  <td>电话</td><td><asp:TextBox ID="txTel" runat="server" ReadOnly="true" /></td>
  <td>地址</td><td><asp:TextBox ID="txCsrAddr" runat="server" ReadOnly="true" /></td>
</tr><tr>
  <td>采购日期</td><td><asp:TextBox ID="txBuyDate" runat="server" ReadOnly="true" /></td>
</tr>
</table>
<asp:DataGrid ID="dgList" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
    <asp:BoundColumn DataField="Color" HeaderText="颜色" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="Nums" HeaderText="数量" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" />
    <asp:BoundColumn DataField="SubMoney" HeaderText="金额" />
    <asp:BoundColumn DataField="Rate" HeaderText="折扣%" />
    <asp:BoundColumn DataField="FactMoney" HeaderText="折后金额" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
    <asp:BoundColumn DataField="CancelNums" HeaderText="退货数量" />
    <asp:BoundColumn DataField="CancelDate" HeaderText="退货日期" />
    <asp:BoundColumn DataField="CancelReason" HeaderText="退货原因" />
    <asp:BoundColumn DataField="CancelMan" HeaderText="经办人" />
    <asp:BoundColumn DataField="CancelMoney" HeaderText="退款金额" />
    <asp:BoundColumn DataField="CancelStatus" HeaderText="出库" />
  </Columns>
</asp:DataGrid>
<p>制单人：<asp:TextBox ID="txMakeBillMan" runat="server" ReadOnly="true" Width="80" />　审核人：<asp:TextBox ID="txCheckMan" runat="server" ReadOnly="true" Width="80" />　付款人：<asp:TextBox ID="txPayouter" runat="server" ReadOnly="true" Width="80" />　仓管员：<asp:TextBox ID="txStoreMan" runat="server" ReadOnly="true" Width="80" />　质检员：<asp:TextBox ID="txQualityMan" runat="server" ReadOnly="true" Width="80" />　</p>
