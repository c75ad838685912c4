<%@ Control Language="C#" Inherits="Order_ASCX_OrderOfSell" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<script type="text/javascript">
function selectOrder() {
  var r = document.getElementsByName('rdOrder');
  for (var i = 0; i < r.length; i++)
    if (r[i].checked) { window.returnValue = r[i].value; window.close(); return; }
  alert('请选择订单');
}
</script>
<table width="100%">
<tr><td><asp:Label ID="lblCaption" runat="server" /></td></tr>
<tr><td>
  订单号 <asp:TextBox ID="txBillOfSellNo" runat="server" Width="100" />
  客户 <asp:TextBox ID="txCsrName" runat="server" Width="100" /> 客户ID <asp:TextBox ID="txCsrID" runat="server" Width="40" />
  地区 <asp:TextBox ID="txAreaName" runat="server" Width="80" /> 地区ID <asp:TextBox ID="txAreaID" runat="server" Width="40" />
  <br />填写日期 <cc:DatePicker ID="dpFromDate" runat="server" /> 至 <cc:DatePicker ID="dpTillDate" runat="server" />
  <asp:Label ID="lblStatus" runat="server" Text="状态" /> <asp:DropDownList ID="ddlStatus" runat="server" />
  <asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
  <asp:ImageButton ID="btnOk" runat="server" AlternateText="确定" />
  <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
</td></tr>
<tr><td>
  <asp:DataGrid ID="dgBillOfSellList" runat="server" AutoGenerateColumns="false" DataKeyField="OrderID" Width="100%">
    <Columns>
      <asp:BoundColumn DataField="OrderID" HeaderText="选择" DataFormatString="<input type='radio' name='rdOrder' value='{0},repStr' />" />
      <asp:BoundColumn DataField="OrderID" Visible="false" />
      <asp:BoundColumn DataField="OrderNO" HeaderText="订单号" />
      <asp:BoundColumn DataField="CustomerName" HeaderText="客户" />
      <asp:BoundColumn DataField="Tel" HeaderText="电话" />
      <asp:BoundColumn DataField="AllMoney" HeaderText="总金额" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="UpfrontMoney" HeaderText="订金" DataFormatString="{0:0.00}" />
      <asp:BoundColumn DataField="FactoryDeputy" HeaderText="厂方代表" />
      <asp:BoundColumn DataField="WriteMan" HeaderText="填写人" />
      <asp:BoundColumn DataField="WriteTime" HeaderText="填写日期" DataFormatString="{0:yyyy-MM-dd}" />
      <asp:BoundColumn DataField="CheckMan" HeaderText="审核人" />
      <asp:BoundColumn DataField="Status" HeaderText="状态" />
      <asp:BoundColumn DataField="processed" HeaderText="开单" />
      <asp:BoundColumn DataField="OrderID" HeaderText="" DataFormatString="<a href='javascript:modiBillOfSell({0})'>操作</a>" />
    </Columns>
  </asp:DataGrid>
  <wd:AspNetPager ID="Pager" runat="server" OnPageChanged="Pager_PageChanged_1" />
</td></tr>
</table>
