<%@ Page Language="C#" Inherits="Produce_BuyApplyEdit" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>采购申请单</title><script src="../js/common.js"></script>
<script type="text/javascript">
// a line's amount is price x purchase quantity; the footer and the total follow
function CalMoney(p, u, n, m) {
  var P = document.getElementById(p), N = document.getElementById(n), M = document.getElementById(m);
  M.value = (Number(P.value) || 0) * (Number(N.value) || 0);
  document.getElementById('SumUseNum').value = SumBoxes(TotalUseNumName);
  document.getElementById('SumNum').value = SumBoxes(TotalNumName);
  document.getElementById('SumMoney').value = document.getElementById('txToMoney').value = SumBoxes(TotalMoneyName);
}
function SelectSupplier() {
  Pick('../Css/modalWin.htm?page=../Aspx/SelectCustomer.aspx?IsSingle=0', function (r) {
    var a = r.split('|');
    document.getElementById('txSupplierID').value = a[0]; document.getElementById('txSupplierName').value = a[2];
  });
}
</script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txSheetID" runat="server" />
<input type="hidden" id="txSheetNo" runat="server" />
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txCompID" runat="server" />
<input type="hidden" id="txSupplierID" runat="server" />
<input type="hidden" id="txQcID" runat="server" />
<h4><asp:Label ID="labSheetName" runat="server" /> <asp:Image ID="ImaCheck" runat="server" ImageUrl="../Images/ysh.gif" AlternateText="已审核" Visible="false" /></h4>
<table>
  <tr>
    <td>申请部门</td><td><asp:DropDownList ID="ddlDept" runat="server" /></td>
    <td>申请人</td><td><asp:TextBox ID="txApplyMan" runat="server" /></td>
    <td>申请日期</td><td><asp:TextBox ID="txApplyTime" runat="server" /></td>
  </tr>
  <tr>
    <td>供应商</td><td><asp:TextBox ID="txSupplierName" runat="server" ReadOnly="true" /> <input type="button" value="选择" onclick="SelectSupplier();" /></td>
    <td>到货日期</td><td><asp:TextBox ID="txGetGoodsDate" runat="server" /></td>
    <td>总金额</td><td><asp:TextBox ID="txToMoney" runat="server" /></td>
  </tr>
  <tr>
    <td>采购原因</td><td colspan="3"><asp:TextBox ID="txReason" runat="server" Width="300" /></td>
    <td>备注</td><td><asp:TextBox ID="txMemo" runat="server" /></td>
  </tr>
</table>
<asp:Panel ID="plQc" runat="server" Visible="false">质检单 <asp:TextBox ID="txQcNo" runat="server" ReadOnly="true" /></asp:Panel>
<input type="button" id="btAddSource" runat="server" value="添加货品" onclick="Pick('../Css/modalWin.htm?page=../Aspx/SelectProduct.aspx?IsSingle=1&GoodsType=all', function (v) { document.all.txTemp.value = v; __doPostBack('btAddSource', ''); }); return;" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="GoodsNo" HeaderText="编号" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="GoodsID" Visible="false" />
    <asp:BoundColumn DataField="Goodsname" HeaderText="名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="UnitName" HeaderText="单位" />
    <asp:TemplateColumn HeaderText="单价"><ItemTemplate><asp:TextBox ID="txPrice" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "Price") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="请购数量"><ItemTemplate><asp:TextBox ID="txUseNumber" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "UseNumber") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="采购数量"><ItemTemplate><asp:TextBox ID="txNumberEdit" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "Number") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="CurStoreNums" HeaderText="库存" />
    <asp:TemplateColumn HeaderText="金额"><ItemTemplate><asp:TextBox ID="txMoneys" runat="server" Width="70" Text='<%# DataBinder.Eval(Container.DataItem, "Moneys") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除" />
  </Columns>
</kc:kDataGrid>
<table>
  <tr>
    <td>制单人</td><td><asp:TextBox ID="txWriteMan" runat="server" ReadOnly="true" /></td>
    <td>制单日期</td><td><asp:TextBox ID="txWriteTime" runat="server" /></td>
    <td>审核人</td><td><asp:TextBox ID="txCheckMan" runat="server" ReadOnly="true" /></td>
    <td>审核日期</td><td><asp:TextBox ID="txCheckTime" runat="server" ReadOnly="true" /></td>
  </tr>
</table>
<xi:MouseImage ID="btnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnCheck" runat="server" AlternateText="审核" />
<img id="Image1" runat="server" alt="打印" onclick="window.open('BuyApplyEditPrint.aspx?SheetID='+document.all.txSheetID.value);" />
<img alt="关闭" onclick="window.close();" />
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="300" Height="240" />
</form>
</body>
</html>
