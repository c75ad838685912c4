<%@ Control Language="C#" Inherits="BillPrint_ASCX_BillOfSellBackPrint" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<div class="noprint">
  <asp:Label ID="lblCaption" runat="server" />
  <xi:MouseImage ID="miPreview" runat="server" AlternateText="打印预览" />
  <xi:MouseImage ID="miPrintSetup" runat="server" AlternateText="打印设置" />
  <xi:MouseImage ID="miPrint" runat="server" AlternateText="打印" />
  <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
</div>
<table width="100%">
<tr><td width="120"><asp:Image ID="imgLogo" runat="server" AlternateText="logo" /></td>
    <td align="center"><h2><asp:Label ID="lblTitle" runat="server" Text="销售退货单" /></h2></td>
    <td width="200" align="right"><asp:Label ID="lblOrderNo" runat="server" /><br /><img id="imgBarCard" runat="server" alt="" /></td></tr>
</table>
<table width="100%"><tr><td>客户：<asp:TextBox ID="txCustomerName" runat="server" BorderWidth="0" /></td><td>电话：<asp:TextBox ID="txTel" runat="server" BorderWidth="0" /></td><td>销售日期：<asp:TextBox ID="txBuyDate" runat="server" BorderWidth="0" /></td></tr>
<tr><td colspan="3">地址：<asp:TextBox ID="txCsrAddr" runat="server" BorderWidth="0" /></td></tr></table>
<asp:DataGrid ID="dgList" runat="server" AutoGenerateColumns="false" Width="100%" BorderWidth="1">
  <Columns>
    <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="Nums" HeaderText="销售数量" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="CancelNums" HeaderText="退货数量" />
    <asp:BoundColumn DataField="CancelMoney" HeaderText="退货金额" />
    <asp:BoundColumn DataField="CancelDate" HeaderText="退货日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="CancelReason" HeaderText="退货原因" />
    <asp:BoundColumn DataField="CancelMan" HeaderText="经办人" />
    <asp:BoundColumn DataField="CancelStatus" HeaderText="入库" />
  </Columns>
</asp:DataGrid>
<p>制单人：<asp:TextBox ID="txMakeBillMan" runat="server" BorderWidth="0" /> 审核人：<asp:TextBox ID="txCheckMan" runat="server" BorderWidth="0" /> 收款人：<asp:TextBox ID="txPayouter" runat="server" BorderWidth="0" /> 仓管员：<asp:TextBox ID="txStoreMan" runat="server" BorderWidth="0" /> 质检员：<asp:TextBox ID="txQualityMan" runat="server" BorderWidth="0" /></p>
