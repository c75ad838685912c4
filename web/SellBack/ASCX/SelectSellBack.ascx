<%@ Control Language="C#" Inherits="SellBack_ASCX_SelectSellBack" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<table width="100%">
<tr><td><asp:Label ID="lblCaption" runat="server" Text="选择未入库的客户退货单" /></td></tr>
<tr><td>
  退货单号 <asp:TextBox ID="txSellBackNO" runat="server" Width="100" />
  客户 <asp:TextBox ID="txCsrName" runat="server" Width="100" /> 客户ID <asp:TextBox ID="txCsrID" runat="server" Width="40" />
  地区 <asp:TextBox ID="txAreaName" runat="server" Width="80" /> 地区ID <asp:TextBox ID="txAreaID" runat="server" Width="40" />
  <br />退货日期 <cc:DatePicker ID="dpFromDate" runat="server" /> 至 <cc:DatePicker ID="dpTillDate" runat="server" />
  <input type="submit" value="查询" />
  <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
</td></tr>
<tr><td>
  <asp:DataGrid ID="dgBillOfSellList" runat="server" AutoGenerateColumns="false" DataKeyField="SellBackID" Width="100%">
    <Columns>
      <asp:BoundColumn DataField="SellBackID" HeaderText="选择" DataFormatString="<a href='#' onclick=&quot;window.returnValue='[data]';window.close();return false;&quot;>选择</a>" />
      <asp:BoundColumn DataField="SellBackID" Visible="false" />
      <asp:BoundColumn DataField="SellBackNO" HeaderText="退货单号" />
      <asp:BoundColumn DataField="SellBackDate" HeaderText="退货日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundColumn DataField="CustomerName" HeaderText="客户" />
      <asp:BoundColumn DataField="Tel" HeaderText="电话" />
      <asp:BoundColumn DataField="AllMoney" HeaderText="退款金额" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="WriteMan" HeaderText="填写人" />
    </Columns>
  </asp:DataGrid>
  <wd:AspNetPager ID="Pager" runat="server" OnPageChanged="Pager_PageChanged_1" />
</td></tr>
</table>
