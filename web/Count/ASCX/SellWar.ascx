<%@ Control Language="C#" Inherits="Count_ASCX_SellWar" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<table width="100%">
<tr><td>销售管理 -&gt; 销售预警 <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" /></td></tr>
<tr><td>
  <asp:DataGrid ID="dgProOfSell" runat="server" AutoGenerateColumns="false" Width="100%">
    <Columns>
      <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
      <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
      <asp:BoundColumn DataField="Model" HeaderText="型号" />
      <asp:BoundColumn DataField="Spec" HeaderText="规格" />
      <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
      <asp:BoundColumn DataField="CurStoreNums" HeaderText="库存" DataFormatString="{0:0.##}" />
      <asp:BoundColumn DataField="LowSellCount" HeaderText="下限" DataFormatString="{0:0.##}" />
      <asp:BoundColumn DataField="UpperSellCount" HeaderText="上限" DataFormatString="{0:0.##}" />
      <asp:BoundColumn DataField="WaringType" HeaderText="预警" />
    </Columns>
  </asp:DataGrid>
  <wd:AspNetPager ID="Pager" runat="server" OnPageChanged="Pager_PageChanged_1" />
</td></tr>
</table>
