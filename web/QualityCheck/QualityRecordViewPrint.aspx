<%@ Page Language="C#" Inherits="QualityCheck_QualityRecordViewPrint" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>质量检验报告</title></head>
<body onload="window.print()">
<form id="Form1" runat="server">
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<asp:Label ID="sheetID" runat="server" /> <img id="imgBarCard" runat="server" alt="" />
<table width="100%"><tr><td><asp:Label ID="lblCompanyName" runat="server" /></td><td><asp:Label ID="lblPhone" runat="server" /></td><td>打印时间：<asp:Label ID="lblPrintTime" runat="server" /></td></tr></table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" PageSize="15">
  <Columns>
    <asp:BoundColumn DataField="SheetNo" HeaderText="报告编号" />
    <asp:BoundColumn DataField="RecordID" Visible="false" />
    <asp:BoundColumn DataField="ProductNo" HeaderText="产品编号" />
    <asp:BoundColumn DataField="ProductName" HeaderText="产品名称" />
    <asp:BoundColumn DataField="QCType" HeaderText="检验类型" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="pNO" HeaderText="批号" />
    <asp:BoundColumn DataField="SelectNumber" HeaderText="抽检数量" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="QCResult" HeaderText="检验结论" />
    <asp:BoundColumn DataField="Grade" HeaderText="等级" />
    <asp:BoundColumn DataField="AlreadyCheck" Visible="false" />
    <asp:BoundColumn DataField="CheckPerson" HeaderText="审核人" />
    <asp:BoundColumn DataField="CheckTime" HeaderText="审核日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="QCPerson" HeaderText="检验人" />
    <asp:BoundColumn DataField="QCTime" HeaderText="检验日期" DataFormatString="{0:yyyy-MM-dd}" />
  </Columns>
</kc:kDataGrid>
</form>
</body>
</html>
