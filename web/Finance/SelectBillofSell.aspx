<%@ Page Language="C#" Inherits="erp.Finance.SelectBillofBuy" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="dp" Namespace="CustomControls" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>选择采购单</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<table width="100%">
  <tr><td><b><asp:Label ID="lblCaption" runat="server" Text="选择采购单" /></b><asp:Label ID="lblGoodsTypeName" runat="server" /></td></tr>
  <tr><td>
    单号 <asp:TextBox ID="txBillOfSellNo" runat="server" Width="90" />
    地区 <asp:TextBox ID="txAreaName" runat="server" Width="70" /><asp:TextBox ID="txAreaID" runat="server" style="display:none" />
    供应商 <asp:TextBox ID="txCsrName" runat="server" Width="90" /><asp:TextBox ID="txCsrID" runat="server" Width="40" />
    日期 <dp:DatePicker ID="dpFromDate" runat="server" /> 至 <dp:DatePicker ID="dpTillDate" runat="server" />
    <asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
    <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
  </td></tr>
  <tr><td>
    <asp:DataGrid ID="dgBillOfSellList" runat="server" AutoGenerateColumns="false" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="BillOfBuyID" HeaderText="选择" DataFormatString='<input type="radio" name="bill" value="[data]" onclick="window.returnValue=this.value+String.fromCharCode(44)+this.parentNode.parentNode.cells[2].innerText;window.close();" />' />
        <asp:BoundColumn DataField="BillOfBuyID" HeaderText="ID" />
        <asp:BoundColumn DataField="BillNO" HeaderText="单号" />
        <asp:BoundColumn DataField="MakeBillDate" HeaderText="开单日期" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="CustomerName" HeaderText="供应商" />
        <asp:BoundColumn DataField="FactAllMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="paymoney" HeaderText="已付" DataFormatString="{0:0.00}" />
        <asp:BoundColumn DataField="WriteMan" HeaderText="制单人" />
        <asp:BoundColumn DataField="Status" HeaderText="退货" />
        <asp:TemplateColumn HeaderText="查看"><ItemTemplate><a href="javascript:void(0)" onclick="showBillDetail(<%# DataBinder.Eval(Container.DataItem, "BillOfBuyID") %>);return false;">查看</a></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="Pager" runat="server" />
  </td></tr>
</table>
</form>
</body>
</html>
