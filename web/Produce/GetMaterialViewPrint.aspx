<%@ Page Language="C#" Inherits="Produce_GetMaterialViewPrint" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产领料单</title></head>
<body onload="window.print()">
<form id="Form1" runat="server">
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<table width="100%"><tr><td><asp:Label ID="lblCompanyName" runat="server" /></td><td><asp:Label ID="lblPhone" runat="server" /></td><td>打印时间：<asp:Label ID="lblPrintTime" runat="server" /></td></tr></table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" PageSize="15">
  <Columns>
    <asp:BoundColumn DataField="BillNO" HeaderText="领料单号" />
    <asp:BoundColumn DataField="BillOfTakeoutID" Visible="false" />
    <asp:BoundColumn DataField="pNo" HeaderText="产品批号" />
    <asp:BoundColumn DataField="ClassName" HeaderText="班组" />
    <asp:BoundColumn DataField="SendNo" HeaderText="派工单号" />
    <asp:BoundColumn DataField="MakeBillMan" HeaderText="制单人" />
    <asp:BoundColumn DataField="MakeBillDate" HeaderText="制单日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="CheckMan" HeaderText="审核人" />
    <asp:BoundColumn DataField="CheckTime" HeaderText="审核日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="TakeoutType" Visible="false" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:BoundColumn DataField="AllMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
  </Columns>
</kc:kDataGrid>
</form>
</body>
</html>
