<%@ Page Language="C#" Inherits="erp.Sell.SelectBillofSell" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>选择销售单（开票）</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<table width="100%">
<tr><td><asp:Label ID="lblCaption" runat="server" Text="销售管理 -&gt; 选择销售单（开票）" /></td></tr>
<tr><td>
  销售单号 <asp:TextBox ID="txBillOfSellNo" runat="server" Width="100" />
  客户 <asp:TextBox ID="txCsrName" runat="server" Width="100" /> 客户ID <asp:TextBox ID="txCsrID" runat="server" Width="40" />
  地区 <asp:TextBox ID="txAreaName" runat="server" Width="80" /> 地区ID <asp:TextBox ID="txAreaID" runat="server" Width="40" />
  <br />开单日期 <cc:DatePicker ID="dpFromDate" runat="server" /> 至 <cc:DatePicker ID="dpTillDate" runat="server" />
  <asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
  <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
</td></tr>
<tr><td>
  <asp:DataGrid ID="dgBillOfSellList" runat="server" AutoGenerateColumns="false" DataKeyField="BillOfSellID" Width="100%">
    <Columns>
      <asp:BoundColumn DataField="BillOfSellID" HeaderText="选择" DataFormatString="<a href='#' onclick=&quot;window.returnValue='[data],'+this.parentNode.parentNode.cells[1].innerText;window.close();return false;&quot;>选择</a>" />
      <asp:BoundColumn DataField="BillOfSellID" Visible="false" />
      <asp:BoundColumn DataField="BillNO" HeaderText="销售单号" />
      <asp:BoundColumn DataField="MakeBillDate" HeaderText="开单日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundColumn DataField="CustomerName" HeaderText="客户" />
      <asp:BoundColumn DataField="Tel" HeaderText="电话" />
      <asp:BoundColumn DataField="AllMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="FactAllMoney" HeaderText="实收金额" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="paymoney" HeaderText="已收" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="WriteMan" HeaderText="制单人" />
      <asp:BoundColumn DataField="CheckMan" HeaderText="审核人" />
      <asp:BoundColumn DataField="Status" HeaderText="退货" />
    </Columns>
  </asp:DataGrid>
  <wd:AspNetPager ID="Pager" runat="server" OnPageChanged="Pager_PageChanged_1" />
</td></tr>
</table>
</form>
</body>
</html>
