<%@ Control Language="C#" Inherits="Order_ASCX_SelectBillOfOrder" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<table width="100%">
<tr><td><asp:Label ID="lblCaption" runat="server" Text="销售管理 -> 选择未处理订单" /></td></tr>
<tr><td>
  订单号 <asp:TextBox ID="txBillOfSellNo" runat="server" Width="100" />
  客户 <asp:TextBox ID="txCsrName" runat="server" Width="100" /> 客户ID <asp:TextBox ID="txCsrID" runat="server" Width="40" />
  订购日期 <cc:DatePicker ID="dpFromDate" runat="server" /> 至 <cc:DatePicker ID="dpTillDate" runat="server" />
  <asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
  <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
</td></tr>
<tr><td>
  <asp:DataGrid ID="dgBillOfSellList" runat="server" AutoGenerateColumns="false" DataKeyField="OrderID" Width="100%">
    <Columns>
      <asp:BoundColumn DataField="OrderID" HeaderText="选择" DataFormatString="<a href='#' onclick=&quot;window.returnValue='[data]';window.close();return false;&quot;>选择</a>" />
      <asp:BoundColumn DataField="OrderID" Visible="false" />
      <asp:BoundColumn DataField="OrderNO" HeaderText="订单号" />
      <asp:BoundColumn DataField="CustomerName" HeaderText="客户" />
      <asp:BoundColumn DataField="Tel" HeaderText="电话" />
      <asp:BoundColumn DataField="AllMoney" HeaderText="总金额" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="BuyDate" HeaderText="订购日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundColumn DataField="GiveDate" HeaderText="交货日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundColumn DataField="WriteMan" HeaderText="填写人" />
      <asp:BoundColumn DataField="CheckMan" HeaderText="审核人" />
    </Columns>
  </asp:DataGrid>
  <wd:AspNetPager ID="Pager" runat="server" />
</td></tr>
</table>
