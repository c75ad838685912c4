<%@ Control Language="C#" Inherits="Ascx_BillOfSell" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<table width="100%">
<tr><td><asp:Label ID="lblCaption" runat="server" /></td></tr>
<tr><td>
  销售单号 <asp:TextBox ID="txBillOfSellNo" runat="server" Width="100" />
  客户 <asp:TextBox ID="txCsrName" runat="server" Width="100" /> 客户ID <asp:TextBox ID="txCsrID" runat="server" Width="40" />
  地区 <asp:TextBox ID="txAreaName" runat="server" Width="80" /> 地区ID <asp:TextBox ID="txAreaID" runat="server" Width="40" />
  <br />开单日期 <cc:DatePicker ID="dpFromDate" runat="server" /> 至 <cc:DatePicker ID="dpTillDate" runat="server" />
  <asp:Label ID="lblStatus" runat="server" Text="状态" /> <asp:DropDownList ID="ddlStatus" runat="server" />
  <asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
  <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
</td></tr>
<tr><td>
  <asp:DataGrid ID="dgBillOfSellList" runat="server" AutoGenerateColumns="false" Width="100%">
    <Columns>
      <asp:BoundColumn DataField="BillNO" HeaderText="销售单号" />
      <asp:BoundColumn DataField="MakeBillDate" HeaderText="开单日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundColumn DataField="CustomerName" HeaderText="客户" />
      <asp:BoundColumn DataField="Tel" HeaderText="电话" />
      <asp:BoundColumn DataField="AllMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="FactAllMoney" HeaderText="实收金额" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="CountAllMoney" HeaderText="应收金额" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="PayMoney" HeaderText="已收" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="WriteMan" HeaderText="制单人" />
      <asp:BoundColumn DataField="CheckMan" HeaderText="审核人" />
      <asp:BoundColumn DataField="Status" HeaderText="状态" />
      <asp:BoundColumn DataField="BillOfSellID" HeaderText="" DataFormatString="<a href='javascript:openBillOfSell({0})'>操作</a>" />
    </Columns>
  </asp:DataGrid>
  <wd:AspNetPager ID="Pager" runat="server" />
</td></tr>
</table>
