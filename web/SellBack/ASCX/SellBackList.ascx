<%@ Control Language="C#" Inherits="SellBack_ASCX_SellBackList" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<table width="100%">
<tr><td><asp:Label ID="lblCaption" runat="server" Text="销售管理 -&gt; 客户退货单" /></td></tr>
<tr><td>
  退货单号 <asp:TextBox ID="txBillOfSellNo" runat="server" Width="100" />
  客户 <asp:TextBox ID="txCsrName" runat="server" Width="100" /> 客户ID <asp:TextBox ID="txCsrID" runat="server" Width="40" />
  地区 <asp:TextBox ID="txAreaName" runat="server" Width="80" /> 地区ID <asp:TextBox ID="txAreaID" runat="server" Width="40" />
  <br />填写日期 <cc:DatePicker ID="dpFromDate" runat="server" /> 至 <cc:DatePicker ID="dpTillDate" runat="server" />
  状态 <asp:DropDownList ID="ddlStatus" runat="server" />
  <asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
  <a href="javascript:showBillDetail(0)">新建退货单</a>
  <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
</td></tr>
<tr><td>
  <asp:DataGrid ID="dgBillOfSellList" runat="server" AutoGenerateColumns="false" DataKeyField="SellBackID" Width="100%">
    <Columns>
      <asp:BoundColumn DataField="SellBackID" HeaderText="" DataFormatString="<a href='javascript:showBillDetail([data])'>打开</a>" />
      <asp:BoundColumn DataField="SellBackID" Visible="false" />
      <asp:BoundColumn DataField="SellBackNO" HeaderText="退货单号" />
      <asp:BoundColumn DataField="CustomerName" HeaderText="客户" />
      <asp:BoundColumn DataField="Tel" HeaderText="电话" />
      <asp:BoundColumn DataField="AllMoney" HeaderText="退款金额" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="WriteMan" HeaderText="填写人" />
      <asp:BoundColumn DataField="WriteTime" HeaderText="填写日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundColumn DataField="CheckMan" HeaderText="审核人" />
      <asp:BoundColumn DataField="Status" HeaderText="状态" />
    </Columns>
  </asp:DataGrid>
  <wd:AspNetPager ID="Pager" runat="server" OnPageChanged="Pager_PageChanged_1" />
</td></tr>
</table>
