<%@ Page Language="C#" Inherits="Produce_PdCalcWork" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>生产计件工资单</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
// the footer sum of the piece quantities
function CalMoney() { if (document.getElementById('SumNum')) document.getElementById('SumNum').value = SumBoxes(TotalNumName); }
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txSheetID" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<table>
<tr>
  <td>员工</td><td><asp:TextBox ID="txEmpName" runat="server" ReadOnly="true" /></td>
  <td>产品批号</td><td><asp:TextBox ID="txpNo" runat="server" ReadOnly="true" /></td>
  <td>核算日期</td><td><asp:TextBox ID="txCalcDate" runat="server" ReadOnly="true" /></td>
</tr>
<tr>
  <td>开始日期</td><td><asp:Label ID="txStartDate" runat="server" /></td>
  <td>完成日期</td><td><asp:TextBox ID="txCompleteDate" runat="server" ReadOnly="true" /></td>
  <td>计件工资</td><td><asp:TextBox ID="txManFee" runat="server" /></td>
</tr>
</table>
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" PageSize="10">
  <Columns>
    <asp:BoundColumn DataField="GoodsName" HeaderText="产品" />
    <asp:BoundColumn DataField="CalcID" Visible="false" />
    <asp:BoundColumn DataField="GoodsCode" HeaderText="产品编号" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="GoodsID" Visible="false" />
    <asp:BoundColumn DataField="Unit" HeaderText="单位" />
    <asp:TemplateColumn HeaderText="计件数量"><ItemTemplate><asp:TextBox ID="txNumberEdit" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "Number", "{0:0.####}") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="Fee" HeaderText="计件单价" DataFormatString="{0:0.####}" />
  </Columns>
</kc:kDataGrid>
<xi:MouseImage ID="btnSave" runat="server" AlternateText="保存" />
<input type="button" value="关闭" onclick="window.close()" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
