<%@ Control Language="C#" Inherits="Count_ASCX_SellProductsList" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<table width="100%">
<tr><td>销售统计 -&gt; 销售明细</td></tr>
<tr><td>
  销售单号 <asp:TextBox ID="txBillOfSellNo" runat="server" Width="100" />
  产品 <asp:TextBox ID="txProName" runat="server" Width="100" /> 产品ID <asp:TextBox ID="txProID" runat="server" Width="40" />
  分类 <asp:TextBox ID="txProClassName" runat="server" Width="80" /> 分类ID <asp:TextBox ID="txProClassID" runat="server" Width="40" />
  客户 <asp:TextBox ID="txCsrName" runat="server" Width="100" /> 客户ID <asp:TextBox ID="txCsrID" runat="server" Width="40" />
  <br />部门ID <asp:TextBox ID="txDeptID" runat="server" Width="40" Text="0" />
  业务员 <asp:DropDownList ID="ddlSellerID" runat="server" DataTextField="empName" DataValueField="empID" />
  销售日期 <cc:DatePicker ID="dpFromDate" runat="server" /> 至 <cc:DatePicker ID="dpTillDate" runat="server" />
  <asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
  <xi:MouseImage ID="miPrint" runat="server" AlternateText="打印" />
  <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
</td></tr>
<tr><td>
  <asp:DataGrid ID="dgBillOfSellList" runat="server" AutoGenerateColumns="false" Width="100%">
    <Columns>
      <asp:BoundColumn DataField="sellDate" HeaderText="日期" />
      <asp:BoundColumn DataField="BillNO" HeaderText="销售单号" />
      <asp:BoundColumn DataField="CustomerName" HeaderText="客户" />
      <asp:BoundColumn DataField="SellerName" HeaderText="业务员" />
      <asp:BoundColumn DataField="deptName" HeaderText="部门" />
      <asp:BoundColumn DataField="proClassName" HeaderText="分类" />
      <asp:BoundColumn DataField="goodsCode" HeaderText="编号" />
      <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
      <asp:BoundColumn DataField="spec" HeaderText="规格" />
      <asp:BoundColumn DataField="unitname" HeaderText="单位" />
      <asp:BoundColumn DataField="Nums" HeaderText="数量" DataFormatString="{0:0.##}" />
      <asp:BoundColumn DataField="Price" HeaderText="单价" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="FactMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="TotalBuyPrice" HeaderText="毛利" DataFormatString="{0:0.00}" />
    </Columns>
  </asp:DataGrid>
  <wd:AspNetPager ID="Pager" runat="server" OnPageChanged="Pager_PageChanged_1" />
</td></tr>
</table>
