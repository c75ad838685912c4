<%@ Control Language="C#" Inherits="BillPrint_ASCX_SellBackProductListPrint" %>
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
    <td align="center"><h2><asp:Label ID="lblTitle" runat="server" Text="退货明细" /></h2></td>
    <td width="200" align="right"></td></tr>
</table>
<p>退货单号：<asp:Label ID="txSellBackNO" runat="server" /> 产品：<asp:Label ID="txProName" runat="server" /> 客户：<asp:Label ID="txCsrName" runat="server" /> 分类：<asp:Label ID="txProClassName" runat="server" /> 日期：<asp:Label ID="txStartDate" runat="server" /> 至 <asp:Label ID="txEndDate" runat="server" /></p>
<asp:DataGrid ID="dgProOfSell" runat="server" AutoGenerateColumns="false" Width="100%" BorderWidth="1">
  <Columns>
    <asp:BoundColumn DataField="sellBackDate" HeaderText="退货日期" />
    <asp:BoundColumn DataField="sellBackNo" HeaderText="退货单号" />
    <asp:BoundColumn DataField="CustomerName" HeaderText="客户" />
    <asp:BoundColumn DataField="proClassName" HeaderText="分类" />
    <asp:BoundColumn DataField="goodsCode" HeaderText="编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
    <asp:BoundColumn DataField="spec" HeaderText="规格" />
    <asp:BoundColumn DataField="unitname" HeaderText="单位" />
    <asp:BoundColumn DataField="CancelNums" HeaderText="退货数量" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="CancelMoney" HeaderText="退货金额" DataFormatString="{0:0.00}" />
  </Columns>
</asp:DataGrid>
