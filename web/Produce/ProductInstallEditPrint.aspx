<%@ Page Language="C#" Inherits="Produce_ProductInstallEditPrint" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>产品配料单</title></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txSheetID" runat="server" />
<input type="hidden" id="txSheetNo" runat="server" />
<h4><asp:Label ID="lblCompanyName" runat="server" /> <asp:Label ID="labSheetName" runat="server" /></h4>
<img id="imgBarCard" runat="server" alt="" />
<table>
  <tr>
    <td>产品编号</td><td><asp:TextBox ID="txProductNo" runat="server" /></td>
    <td>产品名称</td><td><asp:TextBox ID="txProductName" runat="server" /></td>
    <td>规格</td><td><asp:TextBox ID="txSpec" runat="server" /></td>
  </tr>
  <tr>
    <td>单位</td><td><asp:TextBox ID="txUnit" runat="server" /></td>
    <td>数量</td><td><asp:TextBox ID="txNumber" runat="server" /></td>
    <td>备注</td><td><asp:TextBox ID="txMemo" runat="server" /></td>
  </tr>
</table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowSorting="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="sourceNo" HeaderText="原料编号" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="ProductID" Visible="false" />
    <asp:BoundColumn DataField="sourceName" HeaderText="原料名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="Unit" HeaderText="单位" />
    <asp:BoundColumn DataField="Number" HeaderText="数量" />
  </Columns>
</kc:kDataGrid>
<asp:Label ID="lblPhone" runat="server" /> <asp:Label ID="lblPrintTime" runat="server" Text="打印时间：" />
</form>
</body>
</html>
