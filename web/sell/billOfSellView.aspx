<%@ Page Language="C#" Inherits="sell_billOfSellView" AutoEventWireup="false" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>销售单</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<h3><asp:Label ID="lblCaption" runat="server" /></h3>
<table width="100%">
<tr><td>销售单号</td><td><asp:Label ID="lblBillNo" runat="server" /></td>
    <td>状态</td><td><asp:Label ID="lblStatus" runat="server" /> <asp:Image ID="imgCheck" runat="server" AlternateText="已审核" Visible="false" /> <asp:Label ID="lblCancelStatus" runat="server" /></td></tr>
<tr><td>客户</td><td><asp:Label ID="lblCustomerName" runat="server" /></td>
    <td>电话</td><td><asp:Label ID="lblTel" runat="server" /></td></tr>
<tr><td>地址</td><td><asp:Label ID="lblAddress" runat="server" /></td>
    <td>销售日期</td><td><asp:Label ID="lblSellDate" runat="server" /></td></tr>
<tr><td>业务员</td><td><asp:Label ID="lblSeller" runat="server" /></td>
    <td>部门</td><td><asp:Label ID="lblDept" runat="server" /></td></tr>
<tr><td>收款方式</td><td><asp:Label ID="lblGatherType" runat="server" /></td>
    <td>订单号</td><td><asp:Label ID="lblOrderNo" runat="server" /></td></tr>
<tr><td>金额</td><td><asp:Label ID="lblAllMoney" runat="server" /> 实收 <asp:Label ID="lblFactAllMoney" runat="server" /></td>
    <td>应收</td><td><asp:Label ID="lblCountAllMoney" runat="server" /> 已收 <asp:Label ID="lblPayMoney" runat="server" /></td></tr>
<tr><td>制单人</td><td><asp:Label ID="lblWriteMan" runat="server" /></td>
    <td>审核人</td><td><asp:Label ID="lblCheckMan" runat="server" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:Label ID="lblMemo" runat="server" /></td></tr>
</table>
<asp:DataGrid ID="DgBillList" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="Nums" HeaderText="数量" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="Rate" HeaderText="折扣%" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="SubMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="FactMoney" HeaderText="实收金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="CancelNums" HeaderText="已退数量" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="CancelMoney" HeaderText="已退金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="PutInStatus" HeaderText="出库" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
  </Columns>
</asp:DataGrid>
<asp:Panel ID="plCheck" runat="server">
  出货仓库 <asp:DropDownList ID="ddlStoreHouse" runat="server" />
  <xi:MouseImage ID="miCheck" runat="server" AlternateText="审核" />
</asp:Panel>
<asp:Panel ID="plBack" runat="server">
  <h4>退货</h4>
  <asp:DataGrid ID="DgCancelList" runat="server" AutoGenerateColumns="false" Width="100%">
    <Columns>
      <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
      <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
      <asp:BoundColumn DataField="Spec" HeaderText="规格" />
      <asp:BoundColumn DataField="Price" HeaderText="单价" DataFormatString="{0:0.00}" />
      <asp:TemplateColumn HeaderText="数量"><ItemTemplate><asp:TextBox ID="tbNum" runat="server" Width="50" ReadOnly="true" Text='<%# Eval("Nums", "{0:0.##}") %>' /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="实收金额"><ItemTemplate><asp:TextBox ID="tbFactMoney" runat="server" Width="70" ReadOnly="true" Text='<%# Eval("FactMoney", "{0:0.00}") %>' /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="退货数量"><ItemTemplate><asp:TextBox ID="tbCancelNums" runat="server" Width="50" Text='<%# Eval("CancelNums", "{0:0.##}") %>' /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="退货金额"><ItemTemplate><asp:TextBox ID="tbCancelMoney" runat="server" Width="70" Text='<%# Eval("CancelMoney", "{0:0.00}") %>' /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="经办人"><ItemTemplate><asp:TextBox ID="tbCancelMan" runat="server" Width="60" Text='<%# Eval("CancelMan") %>' /></ItemTemplate></asp:TemplateColumn>
      <asp:TemplateColumn HeaderText="退货原因"><ItemTemplate><asp:TextBox ID="tbCancelReason" runat="server" Width="120" Text='<%# Eval("CancelReason") %>' /></ItemTemplate></asp:TemplateColumn>
      <asp:BoundColumn DataField="CancelStatus" HeaderText="入库" />
    </Columns>
  </asp:DataGrid>
  <xi:MouseImage ID="miApplyBack" runat="server" AlternateText="申请退货" />
  退款方式 <asp:DropDownList ID="ddlGatherType" runat="server" />
  <xi:MouseImage ID="miCheckBack" runat="server" AlternateText="审核退货" />
</asp:Panel>
<xi:MouseImage ID="miPrint" runat="server" AlternateText="打印销售单" />
<xi:MouseImage ID="miPrintBack" runat="server" AlternateText="打印退货单" />
<xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
<asp:TextBox ID="txBillID" runat="server" style="display:none" />
<asp:TextBox ID="txStatus" runat="server" style="display:none" />
<asp:TextBox ID="txCancelStatus" runat="server" style="display:none" />
<input type="hidden" id="txReturn" runat="server" />
</form>
</body>
</html>
