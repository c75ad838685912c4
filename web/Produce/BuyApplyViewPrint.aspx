<%@ Page Language="C#" Inherits="Produce_BuyApplyViewPrint" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>采购申请单</title></head>
<body>
<form id="Form1" runat="server">
<h4><asp:Label ID="lblCompanyName" runat="server" /> <asp:Label ID="labSheetName" runat="server" /></h4>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowSorting="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="SheetNo" HeaderText="申请单号" />
    <asp:BoundColumn DataField="SheetID" Visible="false" />
    <asp:BoundColumn DataField="ApplyTime" HeaderText="申请日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="BuyReason" HeaderText="采购原因" />
    <asp:BoundColumn DataField="DeptName" HeaderText="申请部门" />
    <asp:BoundColumn DataField="ApplyPerson" HeaderText="申请人" />
    <asp:BoundColumn DataField="TablePerson" HeaderText="制单人" />
    <asp:BoundColumn DataField="WriteTime" HeaderText="制单日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="CheckPerson" HeaderText="审核人" />
    <asp:BoundColumn DataField="CheckTime" HeaderText="审核日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="TotalMoney" HeaderText="总金额" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
  </Columns>
</kc:kDataGrid>
<asp:Label ID="lblPhone" runat="server" /> <asp:Label ID="lblPrintTime" runat="server" Text="打印时间：" />
</form>
</body>
</html>
