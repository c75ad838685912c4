<%@ Page Language="C#" Inherits="Produce_PdCostOfProductStatPrint" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产成本统计</title></head>
<body>
<form id="Form1" runat="server">
<h4><asp:Label ID="lblCompanyName" runat="server" /> <asp:Label ID="labSheetName" runat="server" /></h4>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowSorting="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="货品编号" HeaderText="货品编号" />
    <asp:BoundColumn DataField="货品名称" HeaderText="货品名称" />
    <asp:BoundColumn DataField="型号" HeaderText="型号" />
    <asp:BoundColumn DataField="规格" HeaderText="规格" />
    <asp:BoundColumn DataField="单位" HeaderText="单位" />
    <asp:BoundColumn DataField="数量" HeaderText="数量" />
    <asp:BoundColumn DataField="单价" HeaderText="单价" />
    <asp:BoundColumn DataField="金额" HeaderText="金额" />
  </Columns>
</kc:kDataGrid>
<asp:Label ID="lblPhone" runat="server" /> <asp:Label ID="lblPrintTime" runat="server" Text="打印时间：" />
</form>
</body>
</html>
