<%@ Page Language="C#" Inherits="Produce_PdSendWorkerView" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>生产派工单</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function OpenSheet(id) {
  var r = fnOpenModWinSize('../Css/modalWin.htm?page=../Produce/PdSendWorkerEdit.aspx' + (id ? '?SheetID=' + id : ''), '', 850, 560);
  afterDialog(r, 'txDbClick');
}
function EditSheet() {
  if (document.getElementById('txTemp').value == '') { alert('请选择单据！'); return; }
  OpenSheet(document.getElementById('txTemp').value);
}
function SelectClass() {
  Pick('../Css/modalWin.htm?page=../Produce/SelectClass.aspx', function (r) { var a = String(r).split('|'); document.getElementById('txClassID2').value = a[0]; document.getElementById('txClassName').value = a[2]; });
}
function PrintList() { window.open('PdSendWorkerViewPrint.aspx'); }
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txDbClick" runat="server" />
<input type="hidden" id="txClassID" runat="server" />
<input type="hidden" id="txClassID2" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<table>
<tr>
  <td>派工单号</td><td><asp:TextBox ID="txWorkNo" runat="server" Width="100" /></td>
  <td>计划单号</td><td><asp:TextBox ID="txPlanNo" runat="server" Width="100" /></td>
  <td>班组</td><td><asp:TextBox ID="txClassName" runat="server" Width="100" /><input type="button" value="..." onclick="SelectClass()" /></td>
  <td>产品批号</td><td><asp:TextBox ID="txPNO" runat="server" Width="100" /></td>
  <td>状态</td><td><asp:DropDownList ID="ddlStatus" runat="server">
    <asp:ListItem>所有的</asp:ListItem><asp:ListItem>未审核</asp:ListItem><asp:ListItem>已审核</asp:ListItem>
    <asp:ListItem>已生成领料单</asp:ListItem><asp:ListItem>正在生产</asp:ListItem><asp:ListItem>已完成</asp:ListItem>
    <asp:ListItem>已质检</asp:ListItem><asp:ListItem>已生成入库单</asp:ListItem></asp:DropDownList></td>
  <td><asp:ImageButton ID="btnSerch" runat="server" AlternateText="查询" /></td>
</tr>
</table>
<img id="btnAdd" alt="新增" onclick="OpenSheet('')" />
<img id="btnEdit" runat="server" alt="修改" onclick="EditSheet()" />
<xi:MouseImage ID="btnDel" runat="server" AlternateText="删除" />
<img id="btnPrint" alt="打印" onclick="PrintList()" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" PageSize="15">
  <Columns>
    <asp:BoundColumn DataField="SheetNo" HeaderText="派工单号" />
    <asp:BoundColumn DataField="SheetID" Visible="false" />
    <asp:BoundColumn DataField="PlanNo" HeaderText="计划单号" />
    <asp:BoundColumn DataField="RecordTime" HeaderText="制单日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="StartTime" HeaderText="开工日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="FinishTime" HeaderText="完工日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="TablePerson" HeaderText="制单人" />
    <asp:BoundColumn DataField="SuperPerson" HeaderText="负责人" />
    <asp:BoundColumn DataField="DeptName" HeaderText="部门" />
    <asp:BoundColumn DataField="ClassName" HeaderText="班组" />
    <asp:BoundColumn DataField="PNO" HeaderText="产品批号" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:BoundColumn DataField="CheckPerson" HeaderText="审核人" />
    <asp:BoundColumn DataField="CheckDate" HeaderText="审核日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="TotalMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="lblStatus" runat="server" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
