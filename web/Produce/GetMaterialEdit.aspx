<%@ Page Language="C#" Inherits="Produce_GetMaterialEdit" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产领料单</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function $id(id) { return document.getElementById(id); }
// the footer sum of the quantities
function CalMoney() { if ($id('SumNum')) $id('SumNum').value = SumBoxes(TotalNumName); }
function SelectpNo() {
  Pick('../Css/modalWin.htm?page=../Produce/SelectSendWorker.aspx', function (r) { var a = String(r).split('|'); $id('txPNO').value = a[2]; if ($id('txClassID').value == '') $id('txClassID').value = a[3]; });
}
function SelectClass() {
  Pick('../Css/modalWin.htm?page=../Produce/SelectClass.aspx', function (r) { var a = String(r).split('|'); $id('txClassID').value = a[0]; $id('txClassName').value = a[2]; });
}
function SeeSendWork() { fnOpenModWinSize('../Css/modalWin.htm?page=../Produce/PdSendWorkerEdit.aspx?SheetID=' + $id('txSendWorkID').value, '', 850, 560); }
function AddGoods() {
  Pick('../Css/modalWin.htm?page=../Aspx/SelectProduct.aspx?IsSingle=1&GoodsType=01', function (r) { $id('txTemp').value = r; __doPostBack('btAddSource', ''); });
}
function PrintSheet() { window.open('GetMaterialEditPrint.aspx?SheetID=' + $id('txSheetID').value); }
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txSheetID" runat="server" />
<input type="hidden" id="txSendWorkID" runat="server" />
<input type="hidden" id="txClassID" runat="server" />
<input type="hidden" id="txOutID" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<asp:Image ID="ImaCheck" runat="server" Visible="false" ImageUrl="../Images/ysh.gif" AlternateText="已审核" />
<table>
<tr>
  <td>领料单号</td><td><input type="text" id="txSheetNo" runat="server" readonly="readonly" /></td>
  <td>产品批号</td><td><asp:TextBox ID="txPNO" runat="server" />
    <input type="button" id="btnSelectpNo" runat="server" value="..." onclick="SelectpNo()" /></td>
  <td>班组</td><td><asp:TextBox ID="txClassName" runat="server" />
    <input type="button" id="btnSelectClass" runat="server" value="..." onclick="SelectClass()" /></td>
  <td>领料类型</td><td><asp:TextBox ID="txOutType" runat="server" ReadOnly="true" /></td>
</tr>
<asp:Panel ID="plSendWork" runat="server" Visible="false">
<tr><td>派工单</td><td colspan="7"><asp:TextBox ID="txSendNo" runat="server" ReadOnly="true" />
  <input type="button" id="btnSelectSheet" runat="server" value="查看" onclick="SeeSendWork()" /></td></tr>
</asp:Panel>
<asp:Panel ID="plOutID" runat="server" Visible="false">
<tr><td>出库单</td><td colspan="7"><asp:DropDownList ID="ddlOutID" runat="server" />
  <input type="button" id="btnSelectOutID" runat="server" value="查看" /></td></tr>
</asp:Panel>
</table>
<input type="button" id="btAddSource" runat="server" value="添加物料" onclick="AddGoods(); return;" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" PageSize="10">
  <Columns>
    <asp:BoundColumn DataField="GoodsCode" HeaderText="物料编号" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="GoodsID" Visible="false" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="物料名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" DataFormatString="{0:0.##}" />
    <asp:TemplateColumn HeaderText="领用数量"><ItemTemplate><asp:TextBox ID="txNumberEdit" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "OutNums", "{0:0.####}") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="AllMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="CurStoreNums" HeaderText="库存" DataFormatString="{0:0.####}" />
    <asp:BoundColumn DataField="GoodsType" Visible="false" />
    <asp:TemplateColumn HeaderText="类别"><ItemTemplate><asp:Label ID="lblGoodsType" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="提示"><ItemTemplate><asp:Label ID="lbtype" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:ButtonColumn CommandName="Delete" Text="删除" ButtonType="PushButton" />
    <asp:BoundColumn DataField="Customer" HeaderText="客户" />
  </Columns>
</kc:kDataGrid>
<table>
<tr>
  <td>制单人</td><td><asp:TextBox ID="txBillMan" runat="server" ReadOnly="true" /></td>
  <td>制单日期</td><td><asp:TextBox ID="txBillDate" runat="server" ReadOnly="true" /></td>
  <td>审核人</td><td><asp:TextBox ID="txCheckMan" runat="server" ReadOnly="true" /></td>
  <td>审核日期</td><td><asp:TextBox ID="txCheckTime" runat="server" ReadOnly="true" /></td>
</tr>
</table>
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<kc:xMouseImage ID="btnStoreNums" runat="server" AlternateText="刷新库存" />
<asp:ImageButton ID="btnCheck" runat="server" AlternateText="审核" />
<kc:xMouseImage ID="btnBuyApply" runat="server" AlternateText="生成请购单" />
<img id="PrintImageButton" runat="server" alt="打印" onclick="PrintSheet()" />
<img id="btnClose" runat="server" alt="关闭" onclick="window.close()" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
