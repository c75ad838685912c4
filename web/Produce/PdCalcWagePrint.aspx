<%@ Page Language="C#" Inherits="WebApplication2.Produce_PdCalcWagePrint" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>计件工资</title></head>
<body onload="window.print()">
<form id="Form1" runat="server">
<input type="hidden" id="txSheetID" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<table width="100%"><tr><td><asp:Label ID="lblCompanyName" runat="server" /></td><td><asp:Label ID="lblPhone" runat="server" /></td><td>打印时间：<asp:Label ID="lblPrintTime" runat="server" /></td></tr></table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" PageSize="15">
  <Columns>
    <asp:BoundColumn DataField="EmpName" HeaderText="员工" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="EmpID" Visible="false" />
    <asp:BoundColumn DataField="pNo" HeaderText="产品批号" />
    <asp:BoundColumn DataField="CalcDate" HeaderText="核算日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="ManFee" HeaderText="计件工资" DataFormatString="{0:0.00}" />
  </Columns>
</kc:kDataGrid>
</form>
</body>
</html>
