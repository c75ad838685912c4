<%@ Page Language="C#" Inherits="QualityCheck_QualityRecordEdit" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>质量检验报告</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function $id(id) { return document.getElementById(id); }
// the source sheet and its product, from the picker of the record's type
function SelectSource() {
  var t = $id('DDLCType').value;
  if (t == '采购入库') Pick('../Css/modalWin.htm?page=../Aspx/SelectBillOfBuy.aspx', function (r) {
    var a = r.split('|');
    $id('QcSheetID').value = a[0]; $id('txProNo').value = a[4]; $id('txName').value = a[5]; $id('txSpec').value = a[7]; $id('txNum').value = a[9];
    $id('txShowName').value = $id('txName').value;
  });
  else if (t == '销售出库') Pick('../Css/modalWin.htm?page=../Aspx/SelectBillOfTakeout.aspx', function (r) {
    var a = r.split('|');
    $id('QcSheetID').value = a[0]; $id('txName').value = a[1]; $id('txProNo').value = a[5]; $id('txSpec').value = a[7]; $id('txPNO').value = a[8]; $id('txNum').value = a[10];
    $id('txShowName').value = $id('txName').value;
  });
  else Pick('../Css/modalWin.htm?page=../Aspx/SelectSendWorkerDetail.aspx?IsSingle=0', function (r) {
    var a = r.split('|');
    $id('QcSheetID').value = a[0]; $id('txProNo').value = a[3]; $id('txName').value = a[4]; $id('txSpec').value = a[5]; $id('txNum').value = a[9]; $id('txPNO').value = a[10];
    $id('txShowName').value = $id('txName').value;
  });
  return false;
}
function AddItems() {
  Pick('../Css/modalWin.htm?page=../QualityCheck/SelectQualityStandard.aspx', function (r) { $id('txTemp').value = r; __doPostBack('btAddSource', ''); });
}
function OpenSheet() {
  var t = $id('DDLCType').value, id = $id('QcSheetID').value;
  var url = t == '采购入库' ? '../Buy/BillOfBuyEdit.aspx?ID=' + id : t == '销售出库' ? '../Storeroom/BillOfTakeoutEdit.aspx?ID=' + id : '../Produce/PdSendWorkerEdit.aspx?SheetID=' + id;
  fnOpenModWinSize('../Css/modalWin.htm?page=' + url, '', 850, 560);
  return false;
}
function PrintSheet() { window.open('QualityRecordEditPrint.aspx?SheetID=' + $id('txRecordID').value); return false; }
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txRecordID" runat="server" />
<input type="hidden" id="QcSheetID" runat="server" />
<input type="hidden" id="txName" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<asp:Image ID="ImaCheck" runat="server" Visible="false" AlternateText="已审核" />
<table>
<tr>
  <td>报告编号</td><td><asp:TextBox ID="txCReportNO" runat="server" ReadOnly="true" /></td>
  <td>检验类型</td><td><asp:DropDownList ID="DDLCType" runat="server">
    <asp:ListItem>采购入库</asp:ListItem><asp:ListItem>销售出库</asp:ListItem><asp:ListItem>生产入库</asp:ListItem></asp:DropDownList></td>
  <td>产品编号</td><td><asp:TextBox ID="txProNo" runat="server" />
    <asp:Button ID="btnProductSelect" runat="server" Text="..." OnClientClick="return SelectSource();" /></td>
</tr>
<tr>
  <td>产品名称</td><td><input type="text" id="txShowName" readonly="readonly" value="<%= txName.Value %>" /></td>
  <td>规格</td><td><asp:TextBox ID="txSpec" runat="server" /></td>
  <td>批号</td><td><asp:TextBox ID="txPNO" runat="server" /></td>
</tr>
<asp:Panel ID="plSheet" runat="server">
<tr><td>来源单据</td><td colspan="5"><asp:TextBox ID="txQcSheet" runat="server" ReadOnly="true" />
  <asp:Button ID="btnOpenSheet" runat="server" Text="查看" OnClientClick="return OpenSheet();" /></td></tr>
</asp:Panel>
<tr>
  <td>抽检数量</td><td><asp:TextBox ID="txNum" runat="server" /></td>
  <td>抽样基数</td><td><asp:TextBox ID="txSelectBase" runat="server" /></td>
  <td>抽样地点</td><td><asp:TextBox ID="txSelectPlace" runat="server" /></td>
</tr>
<tr>
  <td>抽样日期</td><td><asp:TextBox ID="txSelectDate" runat="server" onfocus="Cal_dropdown(this)" /></td>
  <td>检验依据</td><td><asp:TextBox ID="txQcBasis" runat="server" /></td>
  <td>供应商</td><td><asp:TextBox ID="txSupplyer" runat="server" /></td>
</tr>
<tr>
  <td>检验结论</td><td><asp:TextBox ID="txResult" runat="server" /></td>
  <td>等级</td><td><asp:TextBox ID="txGrade" runat="server" /></td>
  <td></td><td></td>
</tr>
</table>
<input type="button" id="btAddSource" runat="server" value="添加检验项目" onclick="AddItems(); return;" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" PageSize="10" IsAddnull="false">
  <Columns>
    <asp:BoundColumn DataField="QCProject" HeaderText="检验项目" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="QCStandard" HeaderText="检验标准" />
    <asp:TemplateColumn HeaderText="检验结果"><ItemTemplate><asp:TextBox ID="txCheckResult" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "QCResult") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="处理结果"><ItemTemplate><asp:TextBox ID="txResultManage" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "Result") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="备注"><ItemTemplate><asp:TextBox ID="txMemo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "Memo") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:ButtonColumn CommandName="Delete" Text="删除" ButtonType="PushButton" />
  </Columns>
</kc:kDataGrid>
<table>
<tr>
  <td>检验人</td><td><asp:TextBox ID="txCCP" runat="server" /></td>
  <td>检验日期</td><td><asp:TextBox ID="txCTime" runat="server" /></td>
  <td>审核人</td><td><asp:TextBox ID="txCP" runat="server" ReadOnly="true" /></td>
  <td>审核日期</td><td><asp:TextBox ID="txCheckTime" runat="server" ReadOnly="true" /></td>
</tr>
</table>
<asp:ImageButton ID="SaveImageButton" runat="server" AlternateText="保存" />
<asp:ImageButton ID="CheckImageButton" runat="server" AlternateText="审核" />
<asp:ImageButton ID="Image4" runat="server" AlternateText="打印" OnClientClick="return PrintSheet();" />
<input type="button" value="关闭" onclick="window.close()" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
