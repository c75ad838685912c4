<%@ Page Language="C#" Inherits="Aspx_SelectBillOfBuy" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>选择采购单明细</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txID" runat="server" />
<table>
<tr>
  <td>采购单号</td><td><asp:TextBox ID="txNO" runat="server" Width="100" /></td>
  <td>供应商</td><td><asp:TextBox ID="txBusinessName" runat="server" Width="100" /></td>
  <td><asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" /></td>
</tr>
</table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" PageSize="10">
  <Columns>
    <asp:BoundColumn DataField="BillNO" HeaderText="采购单号" />
    <asp:BoundColumn DataField="BillOfBuyID" Visible="false" />
    <asp:BoundColumn DataField="CustomerName" HeaderText="供应商" />
    <asp:BoundColumn DataField="BuyDate" HeaderText="采购日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:BoundColumn DataField="AllMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="labCheck" runat="server" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<kc:kDataGrid ID="KDataGrid2" runat="server" AutoGenerateColumns="false" PageSize="5">
  <Columns>
    <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:Label ID="lbchoice" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="GoodsCode" HeaderText="货品编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="货品名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="Nums" HeaderText="数量" DataFormatString="{0:0.##}" />
  </Columns>
</kc:kDataGrid>
<asp:ImageButton ID="btnOk" runat="server" AlternateText="确定" />
<input type="button" value="关闭" onclick="window.close()" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
