<%@ Page Language="C#" Inherits="Produce_GetMaterialEditPrint" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产领料单</title></head>
<body onload="window.print()">
<form id="Form1" runat="server">
<input type="hidden" id="txSheetID" runat="server" />
<input type="hidden" id="txSheetNo" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<img id="imgBarCard" runat="server" alt="" />
<table width="100%"><tr><td><asp:Label ID="lblCompanyName" runat="server" /></td><td><asp:Label ID="lblPhone" runat="server" /></td><td>打印时间：<asp:Label ID="lblPrintTime" runat="server" /></td></tr></table>
<table>
<tr>
  <td>产品批号</td><td><asp:TextBox ID="txPNO" runat="server" ReadOnly="true" /></td>
  <td>领料类型</td><td><asp:TextBox ID="txOutType" runat="server" ReadOnly="true" /></td>
  <td>派工单</td><td><asp:TextBox ID="txSendNo" runat="server" ReadOnly="true" /></td>
  <td>金额</td><td><asp:TextBox ID="txMoney" runat="server" ReadOnly="true" /></td>
</tr>
</table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" PageSize="10">
  <Columns>
    <asp:BoundColumn DataField="GoodsID" Visible="false" />
    <asp:BoundColumn DataField="GoodsCode" HeaderText="物料编号" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="物料名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="OutNums" HeaderText="领用数量" DataFormatString="{0:0.####}" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="AllMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="CurStoreNums" HeaderText="库存" DataFormatString="{0:0.####}" />
  </Columns>
</kc:kDataGrid>
<table>
<tr>
  <td>制单人</td><td><asp:TextBox ID="txBillMan" runat="server" ReadOnly="true" /></td>
  <td>制单日期</td><td><asp:TextBox ID="txBillDate" runat="server" ReadOnly="true" /></td>
  <td>审核人</td><td><asp:TextBox ID="txCheckMan" runat="server" ReadOnly="true" /></td>
  <td>审核日期</td><td><asp:TextBox ID="txCheckTime" runat="server" ReadOnly="true" /></td>
</tr>
</table>
</form>
</body>
</html>
