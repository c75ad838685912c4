<%@ Page Language="C#" Inherits="Buy_BillOfBuyPriceStat" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="c1" Namespace="C1.Web.C1WebChart" Assembly="Erp" %>
<html>
<head><title>采购询价分析</title></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txGoods" runat="server" />
<kc:xMouseImage ID="XImaQxBtn" runat="server" AlternateText="曲线图" />
<kc:xMouseImage ID="XImaZxBtn" runat="server" AlternateText="柱形图" />
<kc:xMouseImage ID="XImaYbBtn" runat="server" AlternateText="饼图" />
<br />
<c1:C1WebChart ID="C1WebChart1" runat="server" Width="700" Height="420" />
</form>
</body>
</html>
