<%@ Page Language="C#" Inherits="Produce_GetMaterialStatPrint" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>领料统计</title></head>
<body onload="window.print()">
<form id="Form1" runat="server">
<h3>领料统计</h3>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" PageSize="15">
  <Columns>
    <asp:BoundColumn DataField="BillNO" HeaderText="领料单号" />
    <asp:BoundColumn DataField="pNo" HeaderText="产品批号" />
    <asp:BoundColumn DataField="ClassName" HeaderText="班组" />
    <asp:BoundColumn DataField="GoodsCode" HeaderText="物料编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="物料名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="OutNums" HeaderText="领用数量" DataFormatString="{0:0.####}" />
    <asp:BoundColumn DataField="AllMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="GoodsType" Visible="false" />
    <asp:BoundColumn DataField="TakeoutType" Visible="false" />
    <asp:BoundColumn DataField="CheckTime" HeaderText="审核日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:TemplateColumn HeaderText="类别"><ItemTemplate><asp:Label ID="lblGoodsType" runat="server" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
</form>
</body>
</html>
