<%@ Page Language="C#" Inherits="Produce_PdMainPlanEdit" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>生产经营计划</title><script src="../js/common.js"></script>
<script type="text/javascript">
// a line's amount is price x planned quantity; the footer and the total follow
function CalMoney(p, n, f, m) {
  var P = document.getElementById(p), N = document.getElementById(n), M = document.getElementById(m);
  M.value = (Number(P.value) || 0) * (Number(N.value) || 0);
  document.getElementById('SumNum').value = SumBoxes(TotalNumName);
  document.getElementById('SumFulNum').value = SumBoxes(TotalfulfillNumName);
  document.getElementById('SumMoney').value = document.getElementById('txTotalMoney').value = SumBoxes(TotalMoneyName);
}
</script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txSheetID" runat="server" />
<input type="hidden" id="txTemp" runat="server" />
<h4><asp:Label ID="labSheetName" runat="server" /> <asp:Image ID="ImaCheck" runat="server" ImageUrl="../Images/ysh.gif" AlternateText="已审核" Visible="false" /></h4>
<table>
  <tr>
    <td>计划单号</td><td><asp:TextBox ID="txSheetNo" runat="server" ReadOnly="true" /></td>
    <td>计划类别</td><td><asp:DropDownList ID="ddPlanType" runat="server">
      <asp:ListItem Value="0" Text="年计划" /><asp:ListItem Value="1" Text="季计划" /><asp:ListItem Value="2" Text="月计划" />
    </asp:DropDownList></td>
    <td>计划时间</td><td><asp:TextBox ID="txPlanDate" runat="server" /></td>
  </tr>
  <tr>
    <td>生产批号</td><td><asp:TextBox ID="txPNO" runat="server" /></td>
    <td>总金额</td><td><asp:TextBox ID="txTotalMoney" runat="server" /></td>
    <td>备注</td><td><asp:TextBox ID="txMemo" runat="server" /></td>
  </tr>
</table>
<input type="button" id="btnAddDetail" runat="server" value="添加产品" onclick="Pick('../Css/modalWin.htm?page=../Aspx/SelectProduct.aspx?IsSingle=1&GoodsType=2', function (v) { document.all.txTemp.value = v; __doPostBack('btnAddDetail', ''); }); return;" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" Width="100%">
  <Columns>
    <asp:BoundColumn DataField="GoodsCode" HeaderText="产品编号" />
    <asp:BoundColumn DataField="DetailID" Visible="false" />
    <asp:BoundColumn DataField="GoodsID" Visible="false" />
    <asp:BoundColumn DataField="GoodsName" HeaderText="产品名称" />
    <asp:BoundColumn DataField="Model" HeaderText="型号" />
    <asp:BoundColumn DataField="Spec" HeaderText="规格" />
    <asp:BoundColumn DataField="Unit" HeaderText="单位" />
    <asp:TemplateColumn HeaderText="单价"><ItemTemplate><asp:TextBox ID="txPrice" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "Price") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="计划数量"><ItemTemplate><asp:TextBox ID="txNumber" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "pNumber") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="完成数量"><ItemTemplate><asp:TextBox ID="txfulfillNumber" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "fNumber") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="金额"><ItemTemplate><asp:TextBox ID="txMoneys" runat="server" Width="70" Text='<%# DataBinder.Eval(Container.DataItem, "Moneys") %>' /></ItemTemplate></asp:TemplateColumn>
    <asp:BoundColumn DataField="PNO" HeaderText="批号" />
    <asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除" />
  </Columns>
</kc:kDataGrid>
<table>
  <tr>
    <td>制单人</td><td><asp:TextBox ID="txTableMan" runat="server" ReadOnly="true" /></td>
    <td>制单日期</td><td><asp:TextBox ID="txRecordTime" runat="server" /></td>
    <td>审核人</td><td><asp:TextBox ID="txCheckMan" runat="server" ReadOnly="true" /></td>
    <td>审核日期</td><td><asp:TextBox ID="txCheckDate" runat="server" ReadOnly="true" /></td>
  </tr>
</table>
<xi:MouseImage ID="btnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="btnCheck" runat="server" AlternateText="审核" />
<img id="Image1" runat="server" alt="打印" onclick="window.open('PdMainPlanEditPrint.aspx?SheetID='+document.all.txSheetID.value);" />
<img alt="关闭" onclick="window.close();" />
<kc:kPopupWin ID="KPopupWin1" runat="server" Width="300" Height="180" />
</form>
</body>
</html>
