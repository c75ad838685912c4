<%@ Page Language="C#" Inherits="Produce_PdMainPlanEditPrint" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产经营计划</title></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txSheetID" runat="server" />
<h4><asp:Label ID="lblCompanyName" runat="server" /> <asp:Label ID="labSheetName" runat="server" /></h4>
<img id="imgBarCard" runat="server" alt="" />
<table>
  <tr>
    <td>计划单号</td><td><asp:TextBox ID="txSheetNo" runat="server" /></td>
    <td>计划类别</td><td><asp:DropDownList ID="ddPlanType" runat="server">
      <asp:ListItem Value="0" Text="年计划" /><asp:ListItem Value="1" Text="季计划" /><asp:ListItem Value="2" Text="月计划" />
    </asp:DropDownList></td>
    <td>计划时间</td><td><asp:TextBox ID="txPlanDate" runat="server" /></td>
  </tr>
  <tr>
    <td>生产批号</td><td><asp:TextBox ID="txPNO" runat="server" /></td>
    <td>总金额</td><td><asp:TextBox ID="txTotalMoney" runat="server" /></td>
    <td>备注</td><td><asp:TextBox ID="txMemo" runat="server" /></td>
  </tr>
</table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" AllowSorting="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="GoodsCode" HeaderText="产品编号" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="GoodsID" Visible="false" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="产品名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="Unit" HeaderText="单位" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" />
    <asp:BoundColumn DataField="pNumber" HeaderText="计划数量" />
    <asp:BoundColumn DataField="fNumber" HeaderText="完成数量" />
    <asp:BoundColumn DataField="Moneys" HeaderText="金额" />
    <asp:BoundColumn DataField="PNO" HeaderText="批号" />
  </Columns>
</kc:kDataGrid>
<table>
  <tr>
    <td>制单人</td><td><asp:TextBox ID="txTableMan" runat="server" /></td>
    <td>制单日期</td><td><asp:TextBox ID="txRecordTime" runat="server" /></td>
    <td>审核人</td><td><asp:TextBox ID="txCheckMan" runat="server" /></td>
    <td>审核日期</td><td><asp:TextBox ID="txCheckDate" runat="server" /></td>
  </tr>
</table>
<asp:Label ID="lblPhone" runat="server" /> <asp:Label ID="lblPrintTime" runat="server" Text="打印时间：" />
</form>
</body>
</html>
