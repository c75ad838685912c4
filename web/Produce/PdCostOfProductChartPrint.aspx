<%@ Page Language="C#" Inherits="Produce_PdCostOfProductChartPrint" %>
<%@ Register TagPrefix="c1" Namespace="C1.Web.C1WebChart" Assembly="Erp" %>
<html>
<head><title>生产成本核算图表</title></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<h4><asp:Label ID="lblCompanyName" runat="server" /> <asp:Label ID="labSheetName" runat="server" /></h4>
<c1:C1WebChart ID="C1WebChart1" runat="server" Width="760" Height="460" />
<div><asp:Label ID="lblPhone" runat="server" /> <asp:Label ID="lblPrintTime" runat="server" Text="打印时间：" /></div>
</form>
</body>
</html>
