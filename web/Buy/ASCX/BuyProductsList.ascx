<%@ Control Language="C#" Inherits="Com.Beldador.WebApp.Buy_ASCX_BuyProductsList" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<h3>采购明细查询</h3>
<table>
<tr>
  <td>货品</td><td><asp:TextBox ID="txProName" runat="server" Width="100" /> 编号 <asp:TextBox ID="txProID" runat="server" Width="40" />
  <input type="button" value="选择" onclick="var r=fnOpenModWinL1('../Buy/ASCX/SelectOnlyPro.aspx?GoodsType='+0,'');if(r){var a=String(r).split(',');document.getElementById(clientName+'_txProID').value=a[0];document.getElementById(clientName+'_txProName').value=a[0];}" /></td>
  <td>供应商</td><td><asp:TextBox ID="txCsrName" runat="server" Width="100" /> 编号 <asp:TextBox ID="txCsrID" runat="server" Width="40" /></td>
  <td>单据编号</td><td><asp:TextBox ID="txBillOfBuyNo" runat="server" Width="100" /></td>
</tr>
<tr>
  <td>采购日期</td><td><cc:DatePicker ID="dpFromDate" runat="server" /></td>
  <td>至</td><td><cc:DatePicker ID="dpTillDate" runat="server" /></td>
  <td colspan="2"><asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" /> <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" /></td>
</tr>
</table>
<asp:DataGrid ID="dgBillOfSellList" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="BillNO" HeaderText="单据编号" />
    <asp:BoundColumn DataField="buyDate" HeaderText="采购日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="CustomerName" HeaderText="供应商" />
    <asp:BoundColumn DataField="goodsCode" HeaderText="编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
    <asp:BoundColumn DataField="Nums" HeaderText="数量" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="SubMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="rate" HeaderText="折扣%" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="FactMoney" HeaderText="折后金额" DataFormatString="{0:0.00}" />
  </Columns>
</asp:DataGrid>
<wd:AspNetPager ID="Pager" runat="server" OnPageChanged="Pager_PageChanged1" />
