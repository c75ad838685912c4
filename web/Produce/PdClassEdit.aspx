<%@ Page Language="C#" Inherits="Produce_PdClassEdit" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>车间班组</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function $id(id) { return document.getElementById(id); }
function SelectCar() {
  Pick('../Css/modalWin.htm?page=../Aspx/SelectCarProject.aspx', function (r) { var a = String(r).split('|'); $id('txparecp').value = a[0]; $id('txCarName').value = a[2]; });
}
// the add button posts once the staff are picked
function AddWorker() {
  var e = window.event; if (e && e.preventDefault) e.preventDefault();
  Pick('../Css/modalWin.htm?page=../Humanres/SelectCompEmployee.aspx?IsSingle=1', function (r) { $id('txTemp2').value = r; __doPostBack('BtnAddWorker', ''); });
}
function CalcList() { fnOpenModWinSize('../Css/modalWin.htm?page=../Produce/PdCalcView.aspx?ClassID=' + $id('txTemp').value, '', 900, 560); }
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txTemp2" runat="server" />
<input type="hidden" id="txparecp" runat="server" />
<input type="hidden" id="txCompID" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<table>
<tr><td>所属车间</td><td><asp:TextBox ID="txCarName" runat="server" /><input type="button" value="..." onclick="SelectCar()" /></td>
  <td>班组编号</td><td><asp:TextBox ID="txClassNO" runat="server" /></td></tr>
<tr><td>班组名称</td><td><asp:TextBox ID="txClassName" runat="server" /></td>
  <td>负责人</td><td><asp:TextBox ID="txClassType" runat="server" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox ID="txMemo" runat="server" Width="400" /></td></tr>
</table>
<asp:ImageButton ID="BtnSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="BtnAddWorker" runat="server" AlternateText="添加成员" />
<img id="btnCalc" runat="server" alt="计件单" onclick="CalcList()" />
<img id="Image1" runat="server" alt="关闭" onclick="window.close()" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" PageSize="10">
  <Columns>
    <asp:BoundColumn DataField="EmpNO" HeaderText="工号" />
    <asp:BoundColumn DataField="EmpID" Visible="false" />
    <asp:BoundColumn DataField="EmpName" HeaderText="姓名" />
    <asp:BoundColumn DataField="Sex" HeaderText="性别" />
    <asp:BoundColumn DataField="Mobile" HeaderText="手机" />
    <asp:BoundColumn DataField="Posts" HeaderText="岗位" />
    <asp:BoundColumn DataField="Job" HeaderText="职务" />
    <asp:BoundColumn DataField="JoinDate" HeaderText="入职日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="HomeTel" HeaderText="家庭电话" />
    <asp:BoundColumn DataField="Address" HeaderText="地址" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
    <asp:ButtonColumn CommandName="Delete" Text="移出" ButtonType="PushButton" />
  </Columns>
</kc:kDataGrid>
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
