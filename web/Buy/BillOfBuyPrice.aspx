<%@ Page Language="C#" Inherits="Buy_BillOfBuyPrice" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>采购询价</title>
<script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<h3><asp:Label ID="labSheetName" runat="server" Text="采购询价" /></h3>
<input type="hidden" id="inputTemp" runat="server" />
货品编号 <asp:TextBox ID="txGoodsCode" runat="server" />
<asp:ImageButton ID="tbSerch" runat="server" AlternateText="查询" />
<input type="button" id="btnSelect" runat="server" value="价格图表"
  onclick="if(document.all.inputTemp.value!=''){window.open('BillOfBuyPriceStat.aspx?Goods='+document.all.inputTemp.value,'priceChart','width=800,height=560');}else{alert('请先选择一个货品。');}" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="PriceID" Visible="false" />
    <asp:BoundColumn DataField="GoodsID" Visible="false" />
    <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" SortExpression="GoodsCode" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="名称" SortExpression="GoodsName" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="ShortName" HeaderText="供应商" SortExpression="ShortName" />
    <asp:BoundColumn DataField="Price" HeaderText="价格" SortExpression="Price" DataFormatString="{0:0.00}" />
  </Columns>
</kc:kDataGrid>
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
