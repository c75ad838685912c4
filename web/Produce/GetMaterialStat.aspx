<%@ Page Language="C#" Inherits="WebApplication2.Produce_GetMaterialStat" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>领料统计</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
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
<h3><asp:Label ID="labSheetName" runat="server" Text="领料统计" /></h3>
<table>
<tr>
  <td>领料单号</td><td><asp:TextBox ID="txSheetNo" runat="server" Width="100" /></td>
  <td>产品批号</td><td><asp:TextBox ID="txpNo" runat="server" Width="100" /></td>
  <td>班组</td><td><asp:TextBox ID="txClassName" runat="server" Width="100" /><input type="button" id="btnSelectClass" runat="server" value="..." onclick="SelectClass()" /></td>
  <td>领料类型</td><td><asp:DropDownList ID="ddlOutType" runat="server">
    <asp:ListItem>全部</asp:ListItem><asp:ListItem Value="0">领料出库</asp:ListItem><asp:ListItem Value="1">原料超领</asp:ListItem></asp:DropDownList></td>
</tr>
<tr>
  <td>审核日期</td><td colspan="5"><kc:kCalendar ID="kcCheckData1" runat="server" /> 至 <kc:kCalendar ID="kcCheckData2" runat="server" /></td>
  <td><asp:ImageButton ID="SearchImageButton" runat="server" AlternateText="查询" /></td>
  <td><img alt="打印" onclick="window.open('GetMaterialStatPrint.aspx')" /></td>
</tr>
</table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" PageSize="15">
  <Columns>
    <asp:BoundColumn DataField="BillNO" HeaderText="领料单号" />
    <asp:BoundColumn DataField="pNo" HeaderText="产品批号" />
    <asp:BoundColumn DataField="ClassName" HeaderText="班组" />
    <asp:BoundColumn DataField="GoodsCode" HeaderText="物料编号" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="物料名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:BoundColumn DataField="Price" HeaderText="单价" DataFormatString="{0:0.##}" />
    <asp:BoundColumn DataField="OutNums" HeaderText="领用数量" DataFormatString="{0:0.####}" />
    <asp:BoundColumn DataField="AllMoney" HeaderText="金额" DataFormatString="{0:0.00}" />
    <asp:BoundColumn DataField="GoodsType" Visible="false" />
    <asp:BoundColumn DataField="TakeoutType" Visible="false" />
    <asp:BoundColumn DataField="CheckTime" HeaderText="审核日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:TemplateColumn HeaderText="类别"><ItemTemplate><asp:Label ID="lblGoodsType" runat="server" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
