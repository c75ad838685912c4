<%@ Page Language="C#" Inherits="Produce_PdCalcWage" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>计件工资</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txEmpID" runat="server" />
<input type="hidden" id="txCompID" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<table>
<tr>
  <td>员工</td><td><input type="text" id="txEmpName" runat="server" /></td>
  <td>产品批号</td><td><asp:TextBox ID="txpNo" runat="server" Width="100" /></td>
  <td>核算日期</td><td><kc:kCalendar ID="kcStart" runat="server" Width="90" /> 至 <kc:kCalendar ID="kcEnd" runat="server" Width="90" /></td>
  <td><asp:ImageButton ID="btnSerch" runat="server" AlternateText="查询" /></td>
  <td><img alt="打印" onclick="window.open('PdCalcWagePrint.aspx?SheetID=' + document.getElementById('txEmpID').value)" /></td>
</tr>
</table>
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
<kc:kProcPage ID="KProcPage1" runat="server" />
</form>
</body>
</html>
