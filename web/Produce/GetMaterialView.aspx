<%@ Page Language="C#" Inherits="Produce_GetMaterialView" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>生产领料单</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function OpenSheet(id) {
  var r = fnOpenModWinSize('../Css/modalWin.htm?page=../Produce/GetMaterialEdit.aspx' + (id ? '?SheetID=' + id : ''), '', 850, 520);
  afterDialog(r, 'txDbClick');
}
function EditSheet() {
  if (document.getElementById('txTemp').value == '') { alert('请选择单据！'); return; }
  OpenSheet(document.getElementById('txTemp').value);
}
function SelectClass() {
  Pick('../Css/modalWin.htm?page=../Produce/SelectClass.aspx', function (r) { var a = String(r).split('|'); document.getElementById('txClassID').value = a[0]; document.getElementById('txClassName').value = a[2]; });
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txDbClick" runat="server" />
<input type="hidden" id="txClassID" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<table>
<tr>
  <td>领料单号</td><td><asp:TextBox ID="number" runat="server" Width="100" /></td>
  <td>产品批号</td><td><asp:TextBox ID="txpNo" runat="server" Width="100" /></td>
  <td>班组</td><td><asp:TextBox ID="txClassName" runat="server" Width="100" /><input type="button" value="..." onclick="SelectClass()" /></td>
  <td>领料类型</td><td><asp:DropDownList ID="ddlOutType" runat="server">
    <asp:ListItem>全部</asp:ListItem><asp:ListItem>领料出库</asp:ListItem><asp:ListItem>原料超领</asp:ListItem></asp:DropDownList></td>
  <td>状态</td><td><asp:DropDownList ID="ddlStatus" runat="server">
    <asp:ListItem>所有的</asp:ListItem><asp:ListItem>未审核</asp:ListItem><asp:ListItem>已审核</asp:ListItem></asp:DropDownList></td>
  <td><asp:ImageButton ID="SearchImageButton" runat="server" AlternateText="查询" /></td>
</tr>
</table>
<img id="NewImageButton" runat="server" alt="超领" onclick="OpenSheet('')" />
<img id="btnEdit" runat="server" alt="修改" onclick="EditSheet()" />
<asp:ImageButton ID="DelImageButton" runat="server" AlternateText="删除" />
<img alt="打印" onclick="window.open('GetMaterialViewPrint.aspx')" />
<a href="GetMaterialStat.aspx">领料统计</a>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" PageSize="15">
  <Columns>
    <asp:BoundColumn DataField="BillNO" HeaderText="领料单号" />
    <asp:BoundColumn DataField="BillOfTakeoutID" Visible="false" />
    <asp:BoundColumn DataField="pNo" HeaderText="产品批号" />
    <asp:BoundColumn DataField="ClassName" HeaderText="班组" />
    <asp:BoundColumn DataField="SendNo" HeaderText="派工单号" />
    <asp:BoundColumn DataField="MakeBillMan" HeaderText="制单人" />
    <asp:BoundColumn DataField="MakeBillDate" HeaderText="制单日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="CheckMan" HeaderText="审核人" />
    <asp:BoundColumn DataField="CheckTime" HeaderText="审核日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="TakeoutType" Visible="false" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:BoundColumn DataField="AllMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:TemplateColumn HeaderText="领料类型"><ItemTemplate><asp:Label ID="lblTakeout" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="lblStatus" runat="server" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
