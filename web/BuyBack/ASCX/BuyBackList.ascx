<%@ Control Language="C#" Inherits="BuyBack_ASCX_BuyBackList" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<h3><asp:Label ID="lblCaption" runat="server" Text="采购管理 -> 按供应商退货" /></h3>
<table>
<tr>
  <td>单据编号</td><td><asp:TextBox ID="txBillOfSellNo" runat="server" Width="100" /></td>
  <td>供应商</td><td><asp:TextBox ID="txCsrName" runat="server" Width="100" /> 编号 <asp:TextBox ID="txCsrID" runat="server" Width="40" /></td>
  <td>地区</td><td><asp:TextBox ID="txAreaName" runat="server" Width="80" /> 编号 <asp:TextBox ID="txAreaID" runat="server" Width="40" /></td>
</tr>
<tr>
  <td>日期</td><td><cc:DatePicker ID="dpFromDate" runat="server" /></td>
  <td>至</td><td><cc:DatePicker ID="dpTillDate" runat="server" /></td>
  <td colspan="2"><asp:Label ID="lblStatus" runat="server" Text="状态" /> <asp:DropDownList ID="ddlStatus" runat="server" /> <asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
    <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" /></td>
</tr>
</table>
<asp:DataGrid ID="dgBillOfSellList" runat="server" AutoGenerateColumns="false" DataKeyField="SellBackID" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="SellBackID" DataFormatString="[data]" Visible="false" />
    <asp:BoundColumn DataField="SellBackID" Visible="false" />
    <asp:BoundColumn DataField="SellBackNO" HeaderText="单据编号" />
    <asp:BoundColumn DataField="CustomerName" HeaderText="供应商" />
    <asp:BoundColumn DataField="Tel" HeaderText="电话" />
    <asp:BoundColumn DataField="AllMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="WriteMan" HeaderText="制单人" />
    <asp:BoundColumn DataField="Status" HeaderText="状态" />
    <asp:BoundColumn DataField="GoodsType" Visible="false" />
    <asp:TemplateColumn HeaderText="货品"><ItemTemplate><asp:Label ID="lblGoodsType" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="WriteTime" HeaderText="制单日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="CheckMan" HeaderText="审核人" />
  </Columns>
</asp:DataGrid>
<wd:AspNetPager ID="Pager" runat="server" />
