<%@ Page Language="C#" Inherits="Produce_PdCostOfProductChart" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="c1" Namespace="C1.Web.C1WebChart" Assembly="Erp" %>
<html>
<head><title>生产成本核算图表</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<kc:xMouseImage ID="XImaQxBtn" runat="server" AlternateText="曲线图" />
<kc:xMouseImage ID="XImaZxBtn" runat="server" AlternateText="柱形图" />
<kc:xMouseImage ID="XImaYbBtn" runat="server" AlternateText="饼图" />
<img alt="打印" onclick="window.open('PdCostOfProductChartPrint.aspx?chart='+document.all.txTemp.value);" />
<div><c1:C1WebChart ID="C1WebChart1" runat="server" Width="760" Height="460" /></div>
</form>
</body>
</html>
