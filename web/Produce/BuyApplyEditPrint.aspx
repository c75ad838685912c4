<%@ Page Language="C#" Inherits="Produce_BuyApplyEditPrint" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>采购申请单</title></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txSheetID" runat="server" />
<input type="hidden" id="txSheetNo" runat="server" />
<h4><asp:Label ID="lblCompanyName" runat="server" /> <asp:Label ID="labSheetName" runat="server" /></h4>
<img id="imgBarCard" runat="server" alt="" />
<table>
  <tr>
    <td>申请部门</td><td><asp:TextBox ID="txDept" runat="server" /></td>
    <td>申请人</td><td><asp:TextBox ID="txApplyMan" runat="server" /></td>
    <td>申请日期</td><td><asp:TextBox ID="txApplyTime" runat="server" /></td>
  </tr>
  <tr>
    <td>供应商</td><td><asp:TextBox ID="txSupplierName" runat="server" /></td>
    <td>到货日期</td><td><asp:TextBox ID="txGetGoodsDate" runat="server" /></td>
    <td>总金额</td><td><asp:TextBox ID="txToMoney" runat="server" /></td>
  </tr>
  <tr>
    <td>采购原因</td><td colspan="3"><asp:TextBox ID="txReason" runat="server" Width="300" /></td>
    <td>备注</td><td><asp:TextBox ID="txMemo" runat="server" /></td>
  </tr>
</table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowSorting="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="GoodsNo" HeaderText="编号" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="GoodsID" Visible="false" />
    <asp:BoundColumn DataField="Goodsname" HeaderText="名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" />
    <asp:BoundColumn DataField="UseNumber" HeaderText="请购数量" />
    <asp:BoundColumn DataField="Number" HeaderText="采购数量" />
    <asp:BoundColumn DataField="CurStoreNums" HeaderText="库存" />
    <asp:BoundColumn DataField="Moneys" HeaderText="金额" />
  </Columns>
</kc:kDataGrid>
<table>
  <tr>
    <td>制单人</td><td><asp:TextBox ID="txWriteMan" runat="server" /></td>
    <td>制单日期</td><td><asp:TextBox ID="txWriteTime" runat="server" /></td>
    <td>审核人</td><td><asp:TextBox ID="txCheckMan" runat="server" /></td>
    <td>审核日期</td><td><asp:TextBox ID="txCheckTime" runat="server" /></td>
  </tr>
</table>
<asp:Label ID="lblPhone" runat="server" /> <asp:Label ID="lblPrintTime" runat="server" Text="打印时间：" />
</form>
</body>
</html>
