<%@ Page Language="C#" Inherits="WebApplication2.Produce_PdCostOfProductView" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产成本核算</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txDbClick" runat="server" />
<h4><asp:Label ID="labSheetName" runat="server" /></h4>
核算单号 <asp:TextBox ID="txSheetNo" runat="server" Width="100" />
生产批号 <asp:TextBox ID="txPNO" runat="server" Width="100" />
销售日期 <kc:kCalendar ID="txSTime" runat="server" Width="90" /> 至 <kc:kCalendar ID="txETime" runat="server" Width="90" />
<asp:ImageButton ID="btnSerch" runat="server" AlternateText="查询" />
<div>
  <img id="btnAdd" runat="server" alt="新增" onclick="OnGridFoucsDbClick(this,'../Css/modalWin.htm?page=../Produce/PdCostOfProductEdit.aspx?SheetID=',900,600,'txDbClick');" />
  <img alt="图表" onclick="window.open('PdCostOfProductChart.aspx');" />
  <img alt="打印" onclick="window.open('PdCostOfProductViewPrint.aspx');" />
</div>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="SheetNo" HeaderText="核算单号" />
    <asp:BoundColumn DataField="SheetID" Visible="false" />
    <asp:BoundColumn DataField="PNO" HeaderText="生产批号" />
    <asp:BoundColumn DataField="CostMaterial" HeaderText="材料费" />
    <asp:BoundColumn DataField="PayPerson" HeaderText="人工费" />
    <asp:BoundColumn DataField="MakePay" HeaderText="制造费" />
    <asp:BoundColumn DataField="CostTotal" HeaderText="成本合计" />
    <asp:BoundColumn DataField="SaleTotal" HeaderText="销售合计" />
    <asp:BoundColumn DataField="SaleBenifit" HeaderText="销售毛利" />
    <asp:BoundColumn DataField="StatPerson" HeaderText="核算人" />
    <asp:BoundColumn DataField="StatTime" HeaderText="核算日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="SaleTime" HeaderText="销售日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="Checkornot" Visible="false" />
    <asp:BoundColumn DataField="CheckPerson" HeaderText="审核人" />
    <asp:BoundColumn DataField="CheckTime" HeaderText="审核日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="300" Height="200" />
</form>
</body>
</html>
