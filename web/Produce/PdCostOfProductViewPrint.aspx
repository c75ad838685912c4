<%@ Page Language="C#" Inherits="Produce_PdCostOfProductViewPrint" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产成本核算</title></head>
<body>
<form id="Form1" runat="server">
<h4><asp:Label ID="lblCompanyName" runat="server" /> <asp:Label ID="labSheetName" runat="server" /></h4>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowSorting="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="SheetNo" HeaderText="核算单号" />
    <asp:BoundColumn DataField="SheetID" Visible="false" />
    <asp:BoundColumn DataField="PNO" HeaderText="生产批号" />
    <asp:BoundColumn DataField="CostMaterial" HeaderText="材料费" />
    <asp:BoundColumn DataField="PayPerson" HeaderText="人工费" />
    <asp:BoundColumn DataField="MakePay" HeaderText="制造费" />
    <asp:BoundColumn DataField="CostTotal" HeaderText="成本合计" />
    <asp:BoundColumn DataField="SaleTotal" HeaderText="销售合计" />
    <asp:BoundColumn DataField="SaleBenifit" HeaderText="销售毛利" />
    <asp:BoundColumn DataField="StatPerson" HeaderText="核算人" />
    <asp:BoundColumn DataField="StatTime" HeaderText="核算日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="SaleTime" HeaderText="销售日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="Checkornot" Visible="false" />
    <asp:BoundColumn DataField="CheckPerson" HeaderText="审核人" />
    <asp:BoundColumn DataField="CheckTime" HeaderText="审核日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
  </Columns>
</kc:kDataGrid>
<asp:Label ID="lblPhone" runat="server" /> <asp:Label ID="lblPrintTime" runat="server" Text="打印时间：" />
</form>
</body>
</html>
