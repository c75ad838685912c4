<%@ Page Language="C#" Inherits="Produce_PdCalcEdit" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>生产计件单</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function $id(id) { return document.getElementById(id); }
function SelectSendWork() {
  Pick('../Css/modalWin.htm?page=../Produce/SelectSendWorker.aspx', function (r) {
    var a = r.split('|');
    $id('txSendWorkID').value = a[0]; $id('txSendWorkNo').value = a[1]; $id('txPNO').value = a[2]; $id('txClassID').value = a[3];
    __doPostBack('btnSendWork', '');
  });
}
function AddEmployee() {
  Pick('../Css/modalWin.htm?page=../Humanres/SelectCompEmployee.aspx?IsSingle=1', function (r) { $id('txTemp').value = r; __doPostBack('btnAddDetail', ''); });
}
function PrintSheet() { window.open('PdCalcEditPrint.aspx?SheetID=' + $id('txSheetID').value); }
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txSheetID" runat="server" />
<input type="hidden" id="txSendWorkID" runat="server" />
<input type="hidden" id="txClassID" runat="server" />
<input type="hidden" id="txCompID" runat="server" />
<input type="hidden" id="txDbClick" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<asp:ImageButton ID="ImageCheck" runat="server" Visible="false" AlternateText="已审核" Enabled="false" />
<table>
<tr>
  <td>计件单号</td><td><asp:TextBox ID="txNO" runat="server" ReadOnly="true" /></td>
  <td>派工单</td><td><input type="text" id="txSendWorkNo" runat="server" readonly="readonly" />
    <input type="button" id="btnSendWork" runat="server" value="..." onclick="SelectSendWork(); return;" /></td>
  <td>班组</td><td><input type="text" id="txCName" runat="server" /></td>
</tr>
<tr>
  <td>产品批号</td><td><asp:TextBox ID="txPNO" runat="server" /></td>
  <td>计件金额</td><td><asp:TextBox ID="txTFee" runat="server" /></td>
  <td>备注</td><td><asp:TextBox ID="txMemo" runat="server" /></td>
</tr>
</table>
<input type="button" id="btnAddDetail" runat="server" value="添加员工" onclick="AddEmployee(); return;" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" PageSize="10">
  <Columns>
    <asp:BoundColumn DataField="EmpName" HeaderText="员工" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="EmpID" Visible="false" />
    <asp:BoundColumn DataField="pNo" HeaderText="批号" />
    <asp:TemplateColumn HeaderText="核算日期"><ItemTemplate><asp:TextBox ID="txCalcDate" runat="server" Width="80" Text='<%# DataBinder.Eval(Container.DataItem, "CalcDate") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="开始日期"><ItemTemplate><asp:TextBox ID="txSTime" runat="server" Width="80" Text='<%# DataBinder.Eval(Container.DataItem, "StartDate") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="完成日期"><ItemTemplate><asp:TextBox ID="txETime" runat="server" Width="80" Text='<%# DataBinder.Eval(Container.DataItem, "CompleteDate") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="ManFee" HeaderText="计件工资" DataFormatString="{0:0.00}" />
    <asp:ButtonColumn CommandName="Delete" Text="删除" ButtonType="PushButton" />
  </Columns>
</kc:kDataGrid>
<table>
<tr>
  <td>制单人</td><td><asp:TextBox ID="txTableMan" runat="server" ReadOnly="true" /></td>
  <td>制单日期</td><td><asp:TextBox ID="txTableDate" runat="server" ReadOnly="true" /></td>
  <td>审核人</td><td><asp:TextBox ID="txCPerson" runat="server" ReadOnly="true" /></td>
  <td>审核日期</td><td><asp:TextBox ID="txCDate" runat="server" ReadOnly="true" /></td>
</tr>
</table>
<xi:MouseImage ID="btnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnCalc" runat="server" AlternateText="计算工资" />
<asp:ImageButton ID="btnCheck" runat="server" AlternateText="审核" />
<img id="Image1" runat="server" alt="打印" onclick="PrintSheet()" />
<input type="button" value="关闭" onclick="window.close()" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
