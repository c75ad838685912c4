<%@ Page Language="C#" Inherits="Produce_PdCrafRouteViewPrint" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产工艺路线</title></head>
<body>
<form id="Form1" runat="server">
<h4><asp:Label ID="lblCompanyName" runat="server" /> <asp:Label ID="labSheetName" runat="server" /></h4>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowSorting="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="CrafNo" HeaderText="编号" />
    <asp:BoundColumn DataField="CrafID" Visible="false" />
    <asp:BoundColumn DataField="CrafName" HeaderText="工艺路线名称" />
    <asp:BoundColumn DataField="ProductNo" HeaderText="产品编号" />
    <asp:BoundColumn DataField="ProductName" HeaderText="产品名称" />
    <asp:BoundColumn DataField="Unit" HeaderText="单位" />
    <asp:BoundColumn DataField="ToFee" HeaderText="制造费用" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
  </Columns>
</kc:kDataGrid>
<asp:Label ID="lblPhone" runat="server" /> <asp:Label ID="lblPrintTime" runat="server" Text="打印时间：" />
</form>
</body>
</html>
