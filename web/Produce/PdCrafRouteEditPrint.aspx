<%@ Page Language="C#" Inherits="Produce_PdCrafRouteEditPrint" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产工艺路线</title></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txSheetID" runat="server" />
<input type="hidden" id="txNO" runat="server" />
<h4><asp:Label ID="lblCompanyName" runat="server" /> <asp:Label ID="labSheetName" runat="server" /></h4>
<table>
  <tr>
    <td>工艺路线名称</td><td><asp:TextBox ID="txWName" runat="server" /></td>
    <td>产品编号</td><td><asp:TextBox ID="txProNo" runat="server" /></td>
    <td>产品名称</td><td><asp:TextBox ID="txPName" runat="server" /></td>
  </tr>
  <tr>
    <td>单位</td><td><asp:TextBox ID="txunit" runat="server" /></td>
    <td>制造费用合计</td><td><asp:TextBox ID="txToFee" runat="server" /></td>
    <td>备注</td><td><asp:TextBox ID="txMemo" runat="server" /></td>
  </tr>
</table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowSorting="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="WorkName" HeaderText="工序名称" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="EqName" HeaderText="设备" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:BoundColumn DataField="ProductFee" HeaderText="工序费用" />
    <asp:BoundColumn DataField="LinupTime" HeaderText="排队时间" />
    <asp:BoundColumn DataField="PreparTime" HeaderText="准备时间" />
    <asp:BoundColumn DataField="WaitTime" HeaderText="等待时间" />
    <asp:BoundColumn DataField="ProcessTime" HeaderText="加工时间" />
    <asp:BoundColumn DataField="Conveyancetime" HeaderText="传送时间" />
    <asp:BoundColumn DataField="KeyWork" HeaderText="关键工序" />
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="lblStatus" runat="server" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<asp:Label ID="lblPhone" runat="server" /> <asp:Label ID="lblPrintTime" runat="server" Text="打印时间：" />
</form>
</body>
</html>
