<%@ Page Language="C#" Inherits="Produce_PdSendWorkerEditPrint" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产派工单</title></head>
<body onload="window.print()">
<form id="Form1" runat="server">
<input type="hidden" id="txSheetID" runat="server" />
<input type="hidden" id="txSheetNo" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<img id="imgBarCard" runat="server" alt="" />
<table width="100%"><tr><td><asp:Label ID="lblCompanyName" runat="server" /></td><td><asp:Label ID="lblPhone" runat="server" /></td><td>打印时间：<asp:Label ID="lblPrintTime" runat="server" /></td></tr></table>
<table>
<tr>
  <td>生产计划</td><td><asp:TextBox ID="txPlanNo" runat="server" ReadOnly="true" /></td>
  <td>班组</td><td><asp:TextBox ID="txPdClassName" runat="server" ReadOnly="true" /></td>
  <td>产品批号</td><td><asp:TextBox ID="txPNO" runat="server" ReadOnly="true" /></td>
</tr>
<tr>
  <td>开工日期</td><td><kc:kCalendar ID="txStartTime" runat="server" ReadOnly="true" /></td>
  <td>完工日期</td><td><kc:kCalendar ID="txEndTime" runat="server" ReadOnly="true" /></td>
  <td>部门</td><td><asp:TextBox ID="txDeptName" runat="server" ReadOnly="true" /></td>
</tr>
<tr>
  <td>负责人</td><td><asp:TextBox ID="txSupperMan" runat="server" ReadOnly="true" /></td>
  <td>金额</td><td><asp:TextBox ID="txToMoney" runat="server" ReadOnly="true" /></td>
  <td>质检单</td><td><asp:TextBox ID="txQcNo" runat="server" ReadOnly="true" /></td>
</tr>
<tr><td>备注</td><td colspan="5"><asp:TextBox ID="txMemo" runat="server" ReadOnly="true" Width="500" /></td></tr>
</table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" PageSize="10">
  <Columns>
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="ProductID" Visible="false" />
    <asp:BoundColumn DataField="ProductNo" HeaderText="产品编号" />
    <asp:BoundColumn DataField="ProductName" HeaderText="产品名称" />
    <asp:BoundColumn DataField="PNO" HeaderText="批号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Unit" HeaderText="单位" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="Number" HeaderText="数量" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="Moneys" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="Customer" HeaderText="客户" />
  </Columns>
</kc:kDataGrid>
<table>
<tr>
  <td>制单人</td><td><asp:TextBox ID="txWritePerson" runat="server" ReadOnly="true" /></td>
  <td>制单日期</td><td><asp:TextBox ID="txWriteTime" runat="server" ReadOnly="true" /></td>
  <td>审核人</td><td><asp:TextBox ID="txCheckPerson" runat="server" ReadOnly="true" /></td>
  <td>审核日期</td><td><asp:TextBox ID="txCheckTime" runat="server" ReadOnly="true" /></td>
</tr>
</table>
</form>
</body>
</html>
