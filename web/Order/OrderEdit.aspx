<%@ Page Language="C#" Inherits="Order_OrderEdit" AutoEventWireup="false" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<html>
<head><title>销售订单</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<h3><asp:Label ID="lblCaption" runat="server" /></h3>
<table width="100%">
<tr>
  <td>订单号</td><td><asp:TextBox ID="txOrderNo" runat="server" ReadOnly="true" /></td>
  <td>状态</td><td><asp:Label ID="lblStatus" runat="server" /> <asp:Image ID="imgCheck" runat="server" AlternateText="已审核" Visible="false" /></td>
</tr>
<tr>
  <td>客户</td><td><asp:DropDownList ID="ddlCustomer" runat="server" /></td>
  <td>联系人</td><td><asp:TextBox ID="txLinkMan" runat="server" /></td>
</tr>
<tr>
  <td>电话</td><td><asp:TextBox ID="txTel" runat="server" /></td>
  <td>手机</td><td><asp:TextBox ID="txMobile" runat="server" /></td>
</tr>
<tr>
  <td>送货地址</td><td colspan="3"><asp:TextBox ID="txAddress" runat="server" Width="400" /></td>
</tr>
<tr>
  <td>订购日期</td><td><cc:DatePicker ID="dpBuyDate" runat="server" /></td>
  <td>交货日期</td><td><cc:DatePicker ID="dpGiveDate" runat="server" /></td>
</tr>
<tr>
  <td>业务员</td><td><asp:DropDownList ID="ddlSeller" runat="server" /></td>
  <td>运输方式</td><td><asp:DropDownList ID="ddlTransType" runat="server" /></td>
</tr>
<tr>
  <td>订金</td><td><asp:TextBox ID="txUpfrontMoney" runat="server" Text="0" /></td>
  <td>厂方代表</td><td><asp:TextBox ID="txFactoryDeputy" runat="server" /></td>
</tr>
<tr>
  <td>订单类型</td><td><asp:TextBox ID="txOrderType" runat="server" /></td>
  <td>备注</td><td><asp:TextBox ID="txMemo" runat="server" Width="300" /></td>
</tr>
</table>
<asp:Button ID="btnAddPro" runat="server" Text="选择产品" />
<asp:DataGrid ID="DgBillList" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="ProcType" HeaderText="类型" />
    <asp:BoundColumn DataField="CurStoreNums" HeaderText="库存" DataFormatString="{0:0.##}" />
    <asp:TemplateColumn HeaderText="数量"><ItemTemplate><asp:TextBox ID="tbNum" runat="server" Width="60" Text='<%# Eval("Nums", "{0:0.##}") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="单价"><ItemTemplate><asp:TextBox ID="tbPrice" runat="server" Width="70" Text='<%# Eval("Price", "{0:0.####}") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="金额"><ItemTemplate><asp:TextBox ID="tbFactMoney" runat="server" Width="80" ReadOnly="true" Text='<%# Eval("FactMoney", "{0:0.00}") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="备注"><ItemTemplate><asp:TextBox ID="tbMemo" runat="server" Width="120" Text='<%# Eval("Memo") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:ButtonColumn CommandName="Delete" Text="删除" />
  </Columns>
</asp:DataGrid>
<p>合计金额：<asp:Label ID="lblAllMoney" runat="server" Text="0.00" />
 制单人：<asp:Label ID="lblWriteMan" runat="server" /> 审核人：<asp:Label ID="lblCheckMan" runat="server" /></p>
<xi:MouseImage ID="miSave" runat="server" AlternateText="保存" />
<xi:MouseImage ID="miCheck" runat="server" AlternateText="审核" />
<xi:MouseImage ID="miDelete" runat="server" AlternateText="删除" />
<xi:MouseImage ID="miPrint" runat="server" AlternateText="打印" />
<xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
<asp:TextBox ID="txOrderID" runat="server" style="display:none" />
<asp:TextBox ID="txStatus" runat="server" style="display:none" />
<asp:TextBox ID="txAreaID" runat="server" style="display:none" />
<input type="hidden" id="txProList" runat="server" />
<input type="hidden" id="txReturn" runat="server" />
</form>
</body>
</html>
