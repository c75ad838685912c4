<%@ Control Language="C#" Inherits="Com.Beldador.WebApp.Buy_ASCX_BillOfBuy" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<h3><asp:Label ID="lblCaption" runat="server" /></h3>
<table>
<tr>
  <td>单据编号</td><td><asp:TextBox ID="txBillOfBuyNo" runat="server" Width="100" /></td>
  <td>供应商</td><td><asp:TextBox ID="txCsrName" runat="server" Width="100" /> 编号 <asp:TextBox ID="txCsrID" runat="server" Width="40" /></td>
  <td>地区</td><td><asp:TextBox ID="txAreaName" runat="server" Width="80" /> 编号 <asp:TextBox ID="txAreaID" runat="server" Width="40" /></td>
</tr>
<tr>
  <td>制单日期</td><td><cc:DatePicker ID="dpFromDate" runat="server" /></td>
  <td>至</td><td><cc:DatePicker ID="dpTillDate" runat="server" /></td>
  <td>货品类型</td><td><asp:DropDownList ID="ddlGoodsType" runat="server">
    <asp:ListItem Value="全部" Text="全部" /><asp:ListItem Value="0" Text="原料" /><asp:ListItem Value="1" Text="半成品" />
    <asp:ListItem Value="3" Text="配件" /><asp:ListItem Value="4" Text="易耗品" /></asp:DropDownList>
    <asp:Label ID="lblStatus" runat="server" Text="状态" /> <asp:DropDownList ID="ddlStatus" runat="server" />
    <asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
    <xi:MouseImage ID="MIClose" runat="server" AlternateText="关闭" /></td>
</tr>
</table>
<asp:DataGrid ID="dgBillOfBuyList" runat="server" AutoGenerateColumns="false" DataKeyField="BillOfBuyID" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="BillNO" HeaderText="单据编号" />
    <asp:BoundColumn DataField="MakeBillDate" HeaderText="制单日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="CustomerName" HeaderText="供应商" />
    <asp:BoundColumn DataField="Tel" HeaderText="电话" />
    <asp:BoundColumn DataField="GoodsType" HeaderText="货品" />
    <asp:BoundColumn DataField="AllMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="FactAllMoney" HeaderText="折后金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="payMoney" HeaderText="已付" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="nopayMoney" HeaderText="未付" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="WriteMan" HeaderText="制单人" />
    <asp:BoundColumn DataField="CheckMan" HeaderText="审核人" />
    <asp:BoundColumn DataField="Status" HeaderText="状态" />
    <asp:BoundColumn DataField="BillOfBuyID" HeaderText="操作" DataFormatString="操作" />
  </Columns>
</asp:DataGrid>
<wd:AspNetPager ID="Pager" runat="server" PageSize="15" OnPageChanged="Pager_PageChanged_1" />
