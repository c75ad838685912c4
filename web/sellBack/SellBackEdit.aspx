<%@ Page Language="C#" Inherits="sellBack_SellBackEdit" AutoEventWireup="false" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<html>
<head><title>客户退货单</title><script src="../js/common.js"></script></head>
<body>
<form id="Form1" runat="server">
<h3><asp:Label ID="lblCaption" runat="server" /></h3>
<table width="100%">
<tr>
  <td>退货单号</td><td><asp:TextBox ID="txSellBackNo" runat="server" ReadOnly="true" /></td>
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
  <td>地址</td><td colspan="3"><asp:TextBox ID="txAddress" runat="server" Width="400" /></td>
</tr>
<tr>
  <td>退货日期</td><td><cc:DatePicker ID="dpSellBackDate" runat="server" /></td>
  <td>负责人</td><td><asp:TextBox ID="txFactoryDeputy" runat="server" /></td>
</tr>
<tr>
  <td>备注</td><td colspan="3"><asp:TextBox ID="txMemo" runat="server" Width="400" /></td>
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
    <asp:TemplateColumn HeaderText="退货数量"><ItemTemplate><asp:TextBox ID="tbNum" runat="server" Width="60" Text='<%# Eval("Nums", "{0:0.##}") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="单价"><ItemTemplate><asp:TextBox ID="tbPrice" runat="server" Width="70" Text='<%# Eval("Price", "{0:0.####}") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="FactMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:TemplateColumn HeaderText="退货原因"><ItemTemplate><asp:TextBox ID="tbMemo" runat="server" Width="150" Text='<%# Eval("Memo") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:ButtonColumn CommandName="Delete" Text="删除" />
  </Columns>
</asp:DataGrid>
<p>退款金额：<asp:Label ID="lblAllMoney" runat="server" Text="0.00" />
 制单人：<asp:Label ID="lblWriteMan" runat="server" /> 审核人：<asp:Label ID="lblCheckMan" runat="server" /></p>
<xi:MouseImage ID="miSave" runat="server" AlternateText="保存" />
退款方式 <asp:DropDownList ID="ddlGatherType" runat="server" />
<xi:MouseImage ID="miCheck" runat="server" AlternateText="审核" />
<xi:MouseImage ID="miDelete" runat="server" AlternateText="删除" />
<xi:MouseImage ID="miPrint" runat="server" AlternateText="打印" />
<xi:MouseImage ID="miClose" runat="server" AlternateText="关闭" />
<asp:TextBox ID="txSellBackID" runat="server" style="display:none" />
<asp:TextBox ID="txStatus" runat="server" style="display:none" />
<asp:TextBox ID="txAreaID" runat="server" style="display:none" />
<input type="hidden" id="txProList" runat="server" />
<input type="hidden" id="txReturn" runat="server" />
</form>
</body>
</html>
