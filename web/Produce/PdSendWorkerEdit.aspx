<%@ Page Language="C#" Inherits="Produce_PdSendWorkerEdit" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产派工单</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function $id(id) { return document.getElementById(id); }
// a line's amount = price x quantity; the footer sums and the sheet's amount follow
function CalMoney(p, n, m) {
  $id(m).value = ((Number($id(p).value) || 0) * (Number($id(n).value) || 0)).toFixed(2);
  if ($id('SumNum')) $id('SumNum').value = SumBoxes(TotalNumName);
  var sum = SumBoxes(TotalMoneyName).toFixed(2);
  if ($id('SumMoney')) $id('SumMoney').value = sum;
  $id('txToMoney').value = sum;
}
function SelectPlan() {
  Pick('../Css/modalWin.htm?page=../Produce/SelectPdplan.aspx?IsSingle=0', function (r) {
    var a = r.split('|'); $id('txPlanID').value = a[0]; $id('txPlanNo').value = a[1]; $id('txPNO').value = a[2];
    if (a[3]) $id('txStartTime').value = a[3]; if (a[4]) $id('txEndTime').value = a[4];
  });
}
function SeePlan() { fnOpenModWinSize('../Css/modalWin.htm?page=../Produce/PdPlanEdit.aspx?SheetID=' + $id('txTemp2').value, '', 850, 560); }
function SelectClass() {
  Pick('../Css/modalWin.htm?page=../Produce/SelectClass.aspx', function (r) { var a = String(r).split('|'); $id('txClassID').value = a[0]; $id('txPdClassName').value = a[2]; });
}
function SelectDept() {
  Pick('../Css/modalWin.htm?page=../Aspx/SelectDepartment.aspx?IsSingle=0', function (r) { var a = String(r).split('|'); $id('txDeptID').value = a[0]; $id('txDeptName').value = a.length > 2 ? a[2] : a[1]; });
}
function SeeQc() { fnOpenModWinSize('../Css/modalWin.htm?page=../QualityCheck/QualityRecordEdit.aspx?num=' + $id('txTemp').value, '', 850, 600); }
function AddGoods() {
  Pick('../Css/modalWin.htm?page=../Aspx/SelectProduct.aspx?IsSingle=1&GoodsType=2', function (r) { $id('txTemp').value = r; __doPostBack('btAddSource', ''); });
}
function PrintSheet() { window.open('PdSendWorkerEditPrint.aspx?SheetID=' + $id('txSheetID').value); }
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txTemp2" runat="server" />
<input type="hidden" id="txSheetID" runat="server" />
<input type="hidden" id="txCompID" runat="server" />
<input type="hidden" id="txPlanID" runat="server" />
<input type="hidden" id="txClassID" runat="server" />
<input type="hidden" id="txDeptID" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<asp:Image ID="ImaCheck" runat="server" Visible="false" ImageUrl="../Images/ysh.gif" AlternateText="已审核" />
<table>
<tr>
  <td>派工单号</td><td><asp:TextBox ID="txSheetNo" runat="server" ReadOnly="true" /></td>
  <td>生产计划</td><td><asp:TextBox ID="txPlanNo" runat="server" />
    <input type="button" id="btnPlanSelect" runat="server" value="..." onclick="SelectPlan()" />
    <input type="button" id="btnSeePlan" runat="server" value="查看" onclick="SeePlan()" /></td>
  <td>班组</td><td><asp:TextBox ID="txPdClassName" runat="server" />
    <input type="button" id="btnSelectClass" runat="server" value="..." onclick="SelectClass()" /></td>
</tr>
<tr>
  <td>产品批号</td><td><asp:TextBox ID="txPNO" runat="server" /></td>
  <td>开工日期</td><td><kc:kCalendar ID="txStartTime" runat="server" /></td>
  <td>完工日期</td><td><kc:kCalendar ID="txEndTime" runat="server" /></td>
</tr>
<tr>
  <td>部门</td><td><asp:TextBox ID="txDeptName" runat="server" />
    <input type="button" id="btnSelectDept" runat="server" value="..." onclick="SelectDept()" /></td>
  <td>负责人</td><td><asp:TextBox ID="txSupperMan" runat="server" /></td>
  <td>金额</td><td><asp:TextBox ID="txToMoney" runat="server" /></td>
</tr>
<asp:Panel ID="plQc" runat="server" Visible="false">
<tr><td>质检单</td><td colspan="5"><asp:TextBox ID="txQcNo" runat="server" /></td></tr>
</asp:Panel>
<tr><td>备注</td><td colspan="5"><asp:TextBox ID="txMemo" runat="server" Width="500" /></td></tr>
</table>
<input type="button" id="btnSee" runat="server" value="查看质检单" onclick="SeeQc()" />
<input type="button" id="btAddSource" runat="server" value="添加产品" onclick="AddGoods(); return;" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" PageSize="10">
  <Columns>
    <asp:BoundColumn DataField="ProductNo" HeaderText="产品编号" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="ProductID" Visible="false" />
    <asp:BoundColumn DataField="ProductName" HeaderText="产品名称" />
    <asp:BoundColumn DataField="PNO" HeaderText="批号" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="Unit" HeaderText="单位" />
    <asp:TemplateColumn HeaderText="单价"><ItemTemplate><asp:TextBox ID="txPrice" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "Price", "{0:0.##}") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="数量"><ItemTemplate><asp:TextBox ID="txNumber" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "Number", "{0:0.##}") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="金额"><ItemTemplate><asp:TextBox ID="txMoneys" runat="server" Width="70" Text='<%# DataBinder.Eval(Container.DataItem, "Moneys", "{0:0.00}") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:ButtonColumn CommandName="Delete" Text="删除" ButtonType="PushButton" />
    <asp:BoundColumn DataField="Customer" HeaderText="客户" />
  </Columns>
</kc:kDataGrid>
<table>
<tr>
  <td>制单人</td><td><asp:TextBox ID="txWritePerson" runat="server" ReadOnly="true" /></td>
  <td>制单日期</td><td><asp:TextBox ID="txWriteTime" runat="server" ReadOnly="true" /></td>
  <td>审核人</td><td><asp:TextBox ID="txCheckPerson" runat="server" ReadOnly="true" /></td>
  <td>审核日期</td><td><asp:TextBox ID="txCheckTime" runat="server" ReadOnly="true" /></td>
</tr>
</table>
<asp:ImageButton ID="btnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnCheck" runat="server" AlternateText="审核" />
<kc:xMouseImage ID="btnMaterialNeed" runat="server" AlternateText="生成领料单" />
<img id="Image1" runat="server" alt="打印" onclick="PrintSheet()" />
<input type="button" value="关闭" onclick="window.close()" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
