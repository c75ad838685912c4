<%@ Page Language="C#" Inherits="FYD" %>
<%@ Register TagPrefix="ix" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>费用单</title><script src="../js/common.js"></script>
<script type="text/javascript">
// 添加费用项目：SelectExes.aspx 返回费用项目ID（多选以逗号分隔），写入 ExesID 后提交
function selectExes() {
  var r = fnOpenModWin('SelectExes.aspx', '');
  if (!r) return false;
  document.getElementById('ExesID').value = r;
  return true;
}
// 选择器返回 "ID,名称" 或 "名称,ID"（帐户选择器 SelectType.aspx）
function pick(url, nameBox, idBox, nameFirst) {
  var r = fnOpenModWin(url, '');
  if (!r) return;
  var a = String(r).split(',');
  document.getElementById(idBox).value = nameFirst ? a[1] : a[0];
  document.getElementById(nameBox).value = nameFirst ? a[0] : (a[1] || '');
}
// 经手人：员工选择器（单选）返回 "员工ID|编号|姓名|…"
function selJSR() {
  var r = fnOpenModWin('../Humanres/SelectCompEmployee.aspx?IsSingle=0', '');
  if (!r) return;
  var a = String(r).split('|');
  document.getElementById('txJSRID').value = a[0];
  if (a.length > 2) document.getElementById('txJSR').value = a[2];
}
// 明细金额合计为实付金额
function sumMoney(id) {
  var sum = 0, boxes = document.getElementsByTagName('input');
  for (var i = 0; i < boxes.length; i++)
    if (/TextBox1$/.test(boxes[i].id)) sum += parseFloat(boxes[i].value) || 0;
  document.getElementById('txfactMoney').value = sum;
}
function SaveValidate() {
  if (document.getElementById('txPayID').value == '') { alert('请选择付款帐户！'); return false; }
  return true;
}
</script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="ExesID" runat="server" />
<input type="hidden" id="txDeptID" runat="server" />
<input type="hidden" id="txCustID" runat="server" />
<input type="hidden" id="txJSRID" runat="server" />
<input type="hidden" id="txPayID" runat="server" />
<asp:TextBox ID="txCsrID" runat="server" style="display:none" /><asp:TextBox ID="txAreaID" runat="server" style="display:none" />
<asp:TextBox ID="txBillID" runat="server" style="display:none" /><asp:TextBox ID="txStatus" runat="server" style="display:none" />
<asp:TextBox ID="txOrderID" runat="server" style="display:none" /><asp:TextBox ID="txGetProCount" runat="server" style="display:none" />
<table width="100%">
  <tr><td colspan="4" align="center"><b><asp:Label ID="lbltitle" runat="server" Text="费用单" /></b><asp:Image ID="imgCheck" runat="server" AlternateText="已审核" Visible="false" /></td></tr>
  <tr><td>单号</td><td><asp:TextBox ID="txBillNO" runat="server" ReadOnly="true" /></td>
      <td>付款帐户</td><td><asp:TextBox ID="txPayName" runat="server" ReadOnly="true" /><input type="button" value="..." onclick="pick('SelectType.aspx','txPayName','txPayID',true)" /></td></tr>
  <tr><td>部门</td><td><asp:TextBox ID="txDeptName" runat="server" /></td>
      <td>客户</td><td><asp:TextBox ID="txCustName" runat="server" /></td></tr>
  <tr><td>经手人</td><td><asp:TextBox ID="txJSR" runat="server" /><input type="button" value="..." onclick="selJSR()" /></td>
      <td>说明</td><td><asp:TextBox ID="txTx" runat="server" /></td></tr>
  <tr><td colspan="4">
    <asp:Button ID="btnAdd" runat="server" Text="添加费用项目" />
    <asp:DataGrid ID="DgBillList" runat="server" AutoGenerateColumns="false" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="dataid" HeaderText="编号" />
        <asp:BoundColumn DataField="datavalue" HeaderText="费用项目" />
        <asp:BoundColumn DataField="exestype" HeaderText="费用类别" />
        <asp:TemplateColumn HeaderText="金额"><ItemTemplate><asp:TextBox ID="TextBox1" runat="server" Width="80" Text='<%# DataBinder.Eval(Container.DataItem, "fullMoney") %>' /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </asp:DataGrid>
  </td></tr>
  <tr><td>预付金额</td><td><asp:TextBox ID="txUpfrontMoney" runat="server" Text="0" /></td>
      <td>实付金额</td><td><asp:TextBox ID="txfactMoney" runat="server" Text="0" /></td></tr>
  <tr><td>制单人</td><td><asp:Label ID="LblMakelMan" runat="server" /></td>
      <td>审核人</td><td><asp:Label ID="LblCheckMan" runat="server" /></td></tr>
  <tr><td colspan="4"><asp:Panel ID="lblRelative" runat="server" /></td></tr>
  <tr><td colspan="4" align="center">
    <ix:xMouseImage ID="miSave" runat="server" AlternateText="保存" />
    <ix:xMouseImage ID="miCheck" runat="server" AlternateText="审核" Visible="false" />
    <ix:xMouseImage ID="miDel" runat="server" AlternateText="删除" Visible="false" />
    <ix:xMouseImage ID="miPrint" runat="server" AlternateText="打印" Visible="false" />
    <ix:xMouseImage ID="miClose" runat="server" AlternateText="关闭" />
  </td></tr>
</table>
</form>
</body>
</html>
