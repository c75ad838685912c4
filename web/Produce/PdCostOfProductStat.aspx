<%@ Page Language="C#" Inherits="Produce_PdCostOfProductStat" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产成本统计</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txpNo" runat="server" />
<input type="hidden" id="txCostType" runat="server" />
<input type="hidden" id="txTemp" runat="server" />
<h4><asp:Label ID="labSheetName" runat="server" /></h4>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="货品编号" HeaderText="货品编号" />
    <asp:BoundColumn DataField="货品名称" HeaderText="货品名称" />
    <asp:BoundColumn DataField="型号" HeaderText="型号" />
    <asp:BoundColumn DataField="规格" HeaderText="规格" />
    <asp:BoundColumn DataField="单位" HeaderText="单位" />
    <asp:BoundColumn DataField="数量" HeaderText="数量" />
    <asp:BoundColumn DataField="单价" HeaderText="单价" />
    <asp:BoundColumn DataField="金额" HeaderText="金额" />
  </Columns>
</kc:kDataGrid>
<img id="btnPrint" runat="server" alt="打印" onclick="window.open('PdCostOfProductStatPrint.aspx?Title='+encodeURIComponent(document.all.txTemp.value));" />
<img id="btnClose" runat="server" alt="关闭" onclick="window.close();" />
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="300" Height="200" />
</form>
</body>
</html>
