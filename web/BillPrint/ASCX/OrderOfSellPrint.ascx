<%@ Control Language="C#" Inherits="BillPrint_ASCX_OrderOfSellPrint" %>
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
    <td align="center"><h2><asp:Label ID="lblTitle" runat="server" Text="订（购）货单" /></h2></td>
    <td width="200" align="right"><asp:Label ID="lblOrderNo" runat="server" /><br /><img id="imgBarCard" runat="server" alt="" /></td></tr>
</table>
<table width="100%"><tr><td>客户：<asp:TextBox ID="txCustomerName" runat="server" BorderWidth="0" /></td><td>电话：<asp:TextBox ID="txTel" runat="server" BorderWidth="0" /></td><td>订购日期：<asp:TextBox ID="txBuyDate" runat="server" BorderWidth="0" /></td></tr>
<tr><td colspan="2">地址：<asp:TextBox ID="txCsrAddr" runat="server" BorderWidth="0" /></td><td>交货日期：<asp:TextBox ID="txGiveDate" runat="server" BorderWidth="0" /></td></tr></table>
<asp:DataGrid ID="dgList" runat="server" AutoGenerateColumns="false" Width="100%" BorderWidth="1">
  <Columns>
    <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="Nums" HeaderText="数量" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="FactMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
  </Columns>
</asp:DataGrid>
<table width="100%"><tr><td>总金额：<asp:TextBox ID="txAllMoney" runat="server" BorderWidth="0" /></td><td>订金：<asp:TextBox ID="txUpfrontMoney" runat="server" BorderWidth="0" /></td><td>厂方代表：<asp:TextBox ID="txFactoryDeputy" runat="server" BorderWidth="0" /></td></tr></table>
