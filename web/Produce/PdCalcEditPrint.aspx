<%@ Page Language="C#" Inherits="Produce_PdCalcEditPrint" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产计件单</title></head>
<body onload="window.print()">
<form id="Form1" runat="server">
<input type="hidden" id="txSheetID" runat="server" />
<input type="hidden" id="txNO" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<img id="imgBarCard" runat="server" alt="" />
<table width="100%"><tr><td><asp:Label ID="lblCompanyName" runat="server" /></td><td><asp:Label ID="lblPhone" runat="server" /></td><td>打印时间：<asp:Label ID="lblPrintTime" runat="server" /></td></tr></table>
<table>
<tr>
  <td>派工单</td><td><asp:TextBox ID="txSendWorkNo" runat="server" ReadOnly="true" /></td>
  <td>班组</td><td><asp:TextBox ID="txCName" runat="server" ReadOnly="true" /></td>
  <td>产品批号</td><td><asp:TextBox ID="txPNO" runat="server" ReadOnly="true" /></td>
  <td>计件金额</td><td><asp:TextBox ID="txTFee" runat="server" ReadOnly="true" /></td>
</tr>
<tr><td>备注</td><td colspan="7"><asp:TextBox ID="txMemo" runat="server" ReadOnly="true" Width="500" /></td></tr>
</table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" PageSize="10">
  <Columns>
    <asp:BoundColumn DataField="EmpName" HeaderText="员工" />
    <asp:BoundColumn DataField="pNo" HeaderText="批号" />
    <asp:BoundColumn DataField="CalcDate" HeaderText="核算日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="StartDate" HeaderText="开始日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="CompleteDate" HeaderText="完成日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="ManFee" HeaderText="计件工资" DataFormatString="{0:0.00}" />
  </Columns>
</kc:kDataGrid>
<table>
<tr>
  <td>制单人</td><td><asp:TextBox ID="txTableMan" runat="server" ReadOnly="true" /></td>
  <td>制单日期</td><td><asp:TextBox ID="txTableDate" runat="server" ReadOnly="true" /></td>
  <td>审核人</td><td><asp:TextBox ID="txCPerson" runat="server" ReadOnly="true" /></td>
  <td>审核日期</td><td><asp:TextBox ID="txCDate" runat="server" ReadOnly="true" /></td>
</tr>
</table>
</form>
</body>
</html>
