<%@ Page Language="C#" Inherits="Produce_PdCalcUnitPrint" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>计件定额</title></head>
<body onload="window.print()">
<form id="Form1" runat="server">
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<table width="100%"><tr><td><asp:Label ID="lblCompanyName" runat="server" /></td><td><asp:Label ID="lblPhone" runat="server" /></td><td>打印时间：<asp:Label ID="lblPrintTime" runat="server" /></td></tr></table>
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
</form>
</body>
</html>
