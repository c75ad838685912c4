<%@ Page Language="C#" Inherits="QualityCheck_QualityRecordEditPrint" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>质量检验报告</title></head>
<body onload="window.print()">
<form id="Form1" runat="server">
<input type="hidden" id="txSheetID" runat="server" />
<input type="hidden" id="txCReportNO" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<img id="imgBarCard" runat="server" alt="" />
<table width="100%"><tr><td><asp:Label ID="lblCompanyName" runat="server" /></td><td><asp:Label ID="lblPhone" runat="server" /></td><td>打印时间：<asp:Label ID="lblPrintTime" runat="server" /></td></tr></table>
<table>
<tr>
  <td>检验类型</td><td><asp:TextBox ID="txCType" runat="server" ReadOnly="true" /></td>
  <td>产品编号</td><td><asp:TextBox ID="txProNo" runat="server" ReadOnly="true" /></td>
  <td>产品名称</td><td><asp:TextBox ID="txName" runat="server" ReadOnly="true" /></td>
</tr>
<tr>
  <td>规格</td><td><asp:TextBox ID="txSpec" runat="server" ReadOnly="true" /></td>
  <td>批号</td><td><asp:TextBox ID="txPNO" runat="server" ReadOnly="true" /></td>
  <td>抽检数量</td><td><asp:TextBox ID="txNum" runat="server" ReadOnly="true" /></td>
</tr>
<tr>
  <td>检验结论</td><td><asp:TextBox ID="txResult" runat="server" ReadOnly="true" /></td>
  <td>等级</td><td><asp:TextBox ID="txGrade" runat="server" ReadOnly="true" /></td>
  <td></td><td></td>
</tr>
</table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" PageSize="10">
  <Columns>
    <asp:BoundColumn DataField="QCProject" HeaderText="检验项目" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="QCStandard" HeaderText="检验标准" />
    <asp:BoundColumn DataField="QCResult" HeaderText="检验结果" />
    <asp:BoundColumn DataField="Result" HeaderText="处理结果" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
  </Columns>
</kc:kDataGrid>
<table>
<tr>
  <td>检验人</td><td><asp:TextBox ID="txCCP" runat="server" ReadOnly="true" /></td>
  <td>检验日期</td><td><asp:TextBox ID="txCTime" runat="server" ReadOnly="true" /></td>
  <td>审核人</td><td><asp:TextBox ID="txCP" runat="server" ReadOnly="true" /></td>
</tr>
</table>
</form>
</body>
</html>
