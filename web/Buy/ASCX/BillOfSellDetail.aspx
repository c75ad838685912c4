<%@ Page Language="C#" Inherits="Storage.Buy.ASCX.BillofSellDetail" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>销售单明细</title><script src="../../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<table width="100%">
<tr><td><asp:Label ID="lblCaption" runat="server" Text="销售管理 -&gt; 已审核销售单明细" /></td></tr>
<tr><td>
  销售单号 <asp:TextBox ID="txBillOfSellNo" runat="server" Width="100" />
  客户 <input type="text" id="txCsrName" runat="server" value="" style="width:100px" /> <input type="hidden" id="txCsrID" runat="server" value="" />
  地区 <input type="text" id="txAreaName" runat="server" value="" style="width:80px" /> <input type="hidden" id="txAreaID" runat="server" value="" />
  <br />开单日期 <cc:DatePicker ID="dpFromDate" runat="server" /> 至 <cc:DatePicker ID="dpTillDate" runat="server" />
  <asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
  <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
</td></tr>
<tr><td>
  <asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false" Width="100%">
    <Columns>
      <asp:BoundColumn DataField="BillOfSellID" HeaderText="选择" DataFormatString="<a href='#' onclick=&quot;window.returnValue='{0}';window.close();return false;&quot;>选择</a> <a href='javascript:showBillDetail({0})'>查看</a>" />
      <asp:BoundColumn DataField="BillOfSellID" Visible="false" />
      <asp:BoundColumn DataField="BillNO" HeaderText="销售单号" />
      <asp:BoundColumn DataField="MakeBillDate" HeaderText="开单日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundColumn DataField="CustomerName" HeaderText="客户" />
      <asp:BoundColumn DataField="FactAllMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
      <asp:TemplateColumn HeaderText="货品明细">
        <ItemTemplate>
          <asp:DataGrid ID="DataGrid2" runat="server" AutoGenerateColumns="false" Width="100%">
            <Columns>
              <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
              <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
              <asp:BoundColumn DataField="Spec" HeaderText="规格" />
              <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
              <asp:BoundColumn DataField="Nums" HeaderText="数量" DataFormatString="{0:0.##}" />
              <asp:BoundColumn DataField="Price" HeaderText="单价" DataFormatString="{0:0.00}" />
              <asp:BoundColumn DataField="FactMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
            </Columns>
          </asp:DataGrid>
        </ItemTemplate>
      </asp:TemplateColumn>
    </Columns>
  </asp:DataGrid>
  <wd:AspNetPager ID="Pager" runat="server" OnPageChanged="Pager_PageChanged_1" />
</td></tr>
</table>
</form>
</body>
</html>
