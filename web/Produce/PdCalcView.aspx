<%@ Page Language="C#" Inherits="Produce_PdCalcView" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>生产计件单</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function OpenSheet(id) {
  var r = fnOpenModWinSize('../Css/modalWin.htm?page=../Produce/PdCalcEdit.aspx' + (id ? '?SheetID=' + id : ''), '', 900, 580);
  afterDialog(r, 'txDbClick');
}
function EditSheet() {
  if (document.getElementById('inputTemp').value == '') { alert('请选择单据！'); return; }
  OpenSheet(document.getElementById('inputTemp').value);
}
function SelectClass() {
  Pick('../Css/modalWin.htm?page=../Produce/SelectClass.aspx', function (r) { var a = String(r).split('|'); document.getElementById('txClassID').value = a[0]; document.getElementById('txClassName').value = a[2]; });
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="inputTemp" runat="server" />
<input type="hidden" id="txDbClick" runat="server" />
<input type="hidden" id="txClass" runat="server" />
<input type="hidden" id="txClassID" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<table>
<tr>
  <td>计件单号</td><td><asp:TextBox ID="txNO" runat="server" Width="100" /></td>
  <td>班组</td><td><input type="text" id="txClassName" readonly="readonly" /><input type="button" value="..." onclick="SelectClass()" /></td>
  <td>状态</td><td><asp:DropDownList ID="ddlStatus" runat="server">
    <asp:ListItem>所有的</asp:ListItem><asp:ListItem>未审核</asp:ListItem><asp:ListItem>已审核</asp:ListItem></asp:DropDownList></td>
  <td><asp:ImageButton ID="btnSerch" runat="server" AlternateText="查询" /></td>
</tr>
</table>
<xi:MouseImage ID="btnAdd" runat="server" AlternateText="新增" OnClientClick="OpenSheet('');return false;" />
<img id="btnEdit" runat="server" alt="修改" onclick="EditSheet()" />
<xi:MouseImage ID="btnDel" runat="server" AlternateText="删除" />
<img alt="打印" onclick="window.open('PdCalcViewPrint.aspx')" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" PageSize="15">
  <Columns>
    <asp:BoundColumn DataField="SheetNo" HeaderText="计件单号" />
    <asp:BoundColumn DataField="SheetID" Visible="false" />
    <asp:BoundColumn DataField="SendWorkNo" HeaderText="派工单号" />
    <asp:BoundColumn DataField="ClassName" HeaderText="班组" />
    <asp:BoundColumn DataField="pNo" HeaderText="产品批号" />
    <asp:BoundColumn DataField="ToManFee" HeaderText="计件金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:BoundColumn DataField="CheckPerson" HeaderText="审核人" />
    <asp:BoundColumn DataField="CheckDate" HeaderText="审核日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="lblCheck" runat="server" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
