<%@ Page Language="C#" Inherits="Produce_PdPlanEditPrint" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产请求单</title></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txSheetID" runat="server" />
<h4><asp:Label ID="lblCompanyName" runat="server" /> <asp:Label ID="labSheetName" runat="server" /></h4>
<img id="imgBarCard" runat="server" alt="" />
<table>
  <tr>
    <td>单号</td><td><asp:TextBox ID="txSheetNo" runat="server" /></td>
    <td>客户订单</td><td><asp:DropDownList ID="ddlOrderNo" runat="server" /></td>
    <td>下达部门</td><td><asp:TextBox ID="txDeptName" runat="server" /></td>
  </tr>
  <tr>
    <td>生产批号</td><td><asp:TextBox ID="txPNO" runat="server" /></td>
    <td>开工日期</td><td><asp:TextBox ID="txStartTime" runat="server" /></td>
    <td>完工日期</td><td><asp:TextBox ID="txEndTime" runat="server" /></td>
  </tr>
  <tr>
    <td>总金额</td><td><asp:TextBox ID="txToMoney" runat="server" /></td>
    <td>备注</td><td colspan="3"><asp:TextBox ID="txMemo" runat="server" Width="300" /></td>
  </tr>
</table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowSorting="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="ProductNo" HeaderText="产品编号" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="ProID" Visible="false" />
    <asp:BoundColumn DataField="ProductName" HeaderText="产品名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="Unit" HeaderText="单位" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" />
    <asp:BoundColumn DataField="Number" HeaderText="数量" />
    <asp:BoundColumn DataField="thisnums" Visible="false" />
    <asp:BoundColumn DataField="IsNums" HeaderText="已下达" />
    <asp:BoundColumn DataField="NoNums" HeaderText="未下达" />
    <asp:BoundColumn DataField="PNO" HeaderText="批号" />
    <asp:BoundColumn DataField="Moneys" HeaderText="金额" />
    <asp:BoundColumn DataField="status" Visible="false" />
    <asp:BoundColumn DataField="Customer" HeaderText="客户" />
  </Columns>
</kc:kDataGrid>
<table>
  <tr>
    <td>制单人</td><td><asp:TextBox ID="txWritePerson" runat="server" /></td>
    <td>制单日期</td><td><asp:TextBox ID="txWriteTime" runat="server" /></td>
    <td>审核人</td><td><asp:TextBox ID="txCheckPerson" runat="server" /></td>
    <td>审核日期</td><td><asp:TextBox ID="txCheckTime" runat="server" /></td>
  </tr>
</table>
<asp:Label ID="lblPhone" runat="server" /> <asp:Label ID="lblPrintTime" runat="server" Text="打印时间：" />
</form>
</body>
</html>
