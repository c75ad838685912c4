<%@ Page Language="C#" Inherits="BuyBack_BuyBackPack" AutoEventWireup="false" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<html>
<head><title>供应商退货单</title>
<script type="text/javascript" src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<h3 align="center"><asp:Label ID="lblCaption" runat="server" /></h3>
<p align="center"><asp:Label ID="lblGoodsType" runat="server" />　状态：<asp:Label ID="lblStatus" runat="server" /></p>
<table width="100%">
<tr>
  <td>单据编号</td><td><asp:TextBox ID="txBillNo" runat="server" ReadOnly="true" /></td>
  <td>供应商</td><td><asp:DropDownList ID="ddlCustomer" runat="server" /></td>
  <td>退货日期</td><td><cc:DatePicker ID="dpBackDate" runat="server" /></td>
</tr>
<tr>
  <td>联系人</td><td><asp:TextBox ID="txLinkMan" runat="server" /></td>
  <td>电话</td><td><asp:TextBox ID="txTel" runat="server" /></td>
  <td>手机</td><td><asp:TextBox ID="txMobile" runat="server" /></td>
</tr>
<tr>
  <td>地址</td><td><asp:TextBox ID="txAddress" runat="server" /></td>
  <td>退款方式</td><td><asp:DropDownList ID="ddlGatherType" runat="server" /></td>
  <td>备注</td><td><asp:TextBox ID="txMemo" runat="server" /></td>
</tr>
</table>
<asp:ImageButton ID="btnAddPro" runat="server" AlternateText="选择货品" />
<input type="hidden" id="txProList" runat="server" />
<input type="hidden" id="txReturn" runat="server" />
<asp:TextBox ID="txStatus" runat="server" style="display:none" />
<asp:TextBox ID="txBillID" runat="server" style="display:none" />
<asp:DataGrid ID="DgBillList" runat="server" AutoGenerateColumns="false" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="ProcID" Visible="false" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="名称" />
    <asp:BoundColumn DataField="GoodsCode" HeaderText="编号" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="Color" HeaderText="颜色" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="CurStoreNums" HeaderText="库存" />
    <asp:TemplateColumn HeaderText="数量"><ItemTemplate><asp:TextBox ID="tbNum" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "Nums") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="单价"><ItemTemplate><asp:TextBox ID="tbPrice" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "Price") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="金额"><ItemTemplate><asp:TextBox ID="tbFactMoney" runat="server" Width="70" ReadOnly="true" Text='<%# DataBinder.Eval(Container.DataItem, "FactMoney") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="退货原因"><ItemTemplate><asp:TextBox ID="tbMemo" runat="server" Width="100" Text='<%# DataBinder.Eval(Container.DataItem, "Memo") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除" />
  </Columns>
</asp:DataGrid>
<p>退货金额：<asp:Label ID="lblAllMoney" runat="server" />　制单人：<asp:Label ID="LblMakeMan" runat="server" />　审核人：<asp:Label ID="LblCheckMan" runat="server" /></p>
<p>
  <xi:MouseImage ID="miSave" runat="server" AlternateText="保存" />
  <xi:MouseImage ID="miCheck" runat="server" AlternateText="审核" />
  <xi:MouseImage ID="miDelete" runat="server" AlternateText="删除" />
  <xi:MouseImage ID="miPrint" runat="server" AlternateText="打印" />
  <xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
</p>
</form>
</body>
</html>
