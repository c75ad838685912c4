<%@ Page Language="C#" Inherits="Produce_PdCrafRouteEdit" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>生产工艺路线</title><script src="../js/common.js"></script>
<script type="text/javascript">
// the route's fee is the sum of its steps' fees
function CalMoney() {
  document.getElementById('SumMoney').value = document.getElementById('txToFee').value = SumBoxes(TotalMoneyName);
}
// the product (one route each): the page is posted back to check it
function SelectProduct() {
  Pick('../Css/modalWin.htm?page=../Aspx/SelectProduct.aspx?IsSingle=0&GoodsType=2', function (r) {
    var a = r.split('|');
    document.getElementById('txProductID').value = a[0]; document.getElementById('txProNo').value = a[1];
    document.getElementById('txPName').value = a[2]; document.getElementById('txUnit').value = a[5];
    __doPostBack('btnSelectPName', '');
  });
}
</script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txSheetID" runat="server" />
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txProductID" runat="server" />
<input type="hidden" id="txPName" runat="server" />
<h4><asp:Label ID="labSheetName" runat="server" /></h4>
<table>
  <tr>
    <td>编号</td><td><asp:TextBox ID="txNO" runat="server" ReadOnly="true" /></td>
    <td>工艺路线名称</td><td><asp:TextBox ID="txWName" runat="server" /></td>
  </tr>
  <tr>
    <td>产品编号</td><td><asp:TextBox ID="txProNo" runat="server" />
      <input type="button" id="btnSelectPName" runat="server" value="选择产品" visible="false" onclick="SelectProduct(); return;" /></td>
    <td>单位</td><td><asp:TextBox ID="txUnit" runat="server" /></td>
  </tr>
  <tr>
    <td>制造费用合计</td><td><asp:TextBox ID="txToFee" runat="server" /></td>
    <td>备注</td><td><asp:TextBox ID="txMemo" runat="server" /></td>
  </tr>
</table>
<input type="button" id="btnAddDetail" runat="server" value="添加工序" onclick="Pick('../Css/modalWin.htm?page=../Produce/SelectWorkPreface.aspx', function (v) { document.all.txTemp.value = v; __doPostBack('btnAddDetail', ''); }); return;" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="WorkName" HeaderText="工序名称" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="EqName" HeaderText="设备" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:TemplateColumn HeaderText="工序费用"><ItemTemplate><asp:TextBox ID="txPFee" runat="server" Width="70" Text='<%# DataBinder.Eval(Container.DataItem, "ProductFee") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="LinupTime" HeaderText="排队时间" />
    <asp:BoundColumn DataField="PreparTime" HeaderText="准备时间" />
    <asp:BoundColumn DataField="WaitTime" HeaderText="等待时间" />
    <asp:BoundColumn DataField="ProcessTime" HeaderText="加工时间" />
    <asp:BoundColumn DataField="Conveyancetime" HeaderText="传送时间" />
    <asp:BoundColumn DataField="KeyWork" HeaderText="关键工序" />
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="lblStatus" runat="server" /></ItemTemplate></asp:TemplateColumn>
    <asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除" />
  </Columns>
</kc:kDataGrid>
<xi:MouseImage ID="btnSave" runat="server" AlternateText="保存" />
<img id="PrintButton" runat="server" alt="打印" onclick="window.open('PdCrafRouteEditPrint.aspx?SheetID='+document.all.txSheetID.value);" />
<img alt="关闭" onclick="window.close();" />
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="300" Height="240" />
</form>
</body>
</html>
