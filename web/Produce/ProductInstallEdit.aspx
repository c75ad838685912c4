<%@ Page Language="C#" Inherits="Produce_ProductInstallEdit" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>产品配料单</title><script src="../js/common.js"></script>
<script type="text/javascript">
function CalMoney() { document.getElementById('SumNum').value = SumBoxes(TotalNumName); }
function CalMoneyPack() { document.getElementById('SumNumPack').value = SumBoxes(TotalNumNamePack); }
// the product (one bill of material each): the page is posted back to check it
function SelectProduct() {
  Pick('../Css/modalWin.htm?page=../Aspx/SelectProduct.aspx?IsSingle=0&GoodsType=2', function (r) {
    var a = r.split('|');
    document.getElementById('txProductID').value = a[0]; document.getElementById('txProductNo').value = a[1];
    document.getElementById('txProductName').value = a[2]; document.getElementById('txSpec').value = a[4];
    document.getElementById('txUnit').value = a[5];
    __doPostBack('btnSelect', '');
  });
}
// materials (raw and semi-finished, '01') or parts ('3'), added by the given button
function SelectGoods(type, button) {
  Pick('../Css/modalWin.htm?page=../Aspx/SelectProduct.aspx?IsSingle=1&GoodsType=' + type, function (r) {
    document.getElementById('txTemp').value = r; __doPostBack(button, '');
  });
}
</script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txInsID" runat="server" />
<input type="hidden" id="txSheetNo" runat="server" />
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txProductID" runat="server" />
<h4><asp:Label ID="labSheetName" runat="server" /></h4>
<table>
  <tr>
    <td>产品编号</td><td><asp:TextBox ID="txProductNo" runat="server" />
      <input type="button" id="btnSelect" runat="server" value="选择产品" visible="false" onclick="SelectProduct(); return;" /></td>
    <td>产品名称</td><td><asp:TextBox ID="txProductName" runat="server" /></td>
    <td>规格</td><td><asp:TextBox ID="txSpec" runat="server" /></td>
  </tr>
  <tr>
    <td>单位</td><td><asp:TextBox ID="txUnit" runat="server" /></td>
    <td>数量</td><td><asp:TextBox ID="txNumber" runat="server" /></td>
    <td>备注</td><td><asp:TextBox ID="txMemo" runat="server" /></td>
  </tr>
</table>
<input type="button" id="btAddSource" runat="server" value="添加原料" onclick="SelectGoods('01', 'btAddSource'); return;" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="sourceNo" HeaderText="原料编号" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="ProductID" Visible="false" />
    <asp:BoundColumn DataField="sourceName" HeaderText="原料名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="Unit" HeaderText="单位" />
    <asp:TemplateColumn HeaderText="数量"><ItemTemplate><asp:TextBox ID="txNumberEdit" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "Number") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="GoodsType" Visible="false" />
    <asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除" />
  </Columns>
</kc:kDataGrid>
<input type="button" id="btAddPack" runat="server" value="添加配件" onclick="SelectGoods('3', 'btAddPack'); return;" />
<kc:kDataGrid ID="KDataGrid2" runat="server" AutoGenerateColumns="false" ShowFooter="true" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="sourceNo" HeaderText="配件编号" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="ProductID" Visible="false" />
    <asp:BoundColumn DataField="sourceName" HeaderText="配件名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="Unit" HeaderText="单位" />
    <asp:TemplateColumn HeaderText="数量"><ItemTemplate><asp:TextBox ID="txNumberPack" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "Number") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="GoodsType" Visible="false" />
    <asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除" />
  </Columns>
</kc:kDataGrid>
<asp:ImageButton ID="tbSave" runat="server" AlternateText="保存" />
<img alt="打印" onclick="window.open('ProductInstallEditPrint.aspx?SheetID='+document.all.txInsID.value);" />
<img alt="关闭" onclick="window.close();" />
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="300" Height="240" />
</form>
</body>
</html>
