<%@ Page Language="C#" Inherits="Produce_PdEquipments" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>设备管理档案</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function OpenEq(id) {
  var r = fnOpenModWinSize('../Css/modalWin.htm?page=../Produce/PdEquipmentsEdit.aspx' + (id ? '?num=' + id : ''), '', 800, 400);
  afterDialog(r, 'txTemp2');
}
function EditEq() {
  if (document.getElementById('txTemp').value == '') { alert('请选择设备！'); return; }
  OpenEq(document.getElementById('txTemp').value);
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txTemp2" runat="server" />
<input type="hidden" id="txCompID" runat="server" />
<h3><asp:Label ID="labSheetName" runat="server" /></h3>
<table>
<tr>
  <td>设备编号</td><td><asp:TextBox ID="txENO" runat="server" Width="90" /></td>
  <td>设备名称</td><td><asp:TextBox ID="txEName" runat="server" Width="90" /></td>
  <td>部门</td><td><asp:DropDownList ID="ddlDept" runat="server" /></td>
  <td>类别</td><td><asp:DropDownList ID="ddlType" runat="server" /></td>
  <td>负责人</td><td><asp:TextBox ID="txManger" runat="server" Width="70" /></td>
  <td>状态</td><td><asp:DropDownList ID="ddCurStatus" runat="server">
    <asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">空闲</asp:ListItem><asp:ListItem Value="2">使用</asp:ListItem>
    <asp:ListItem Value="3">故障</asp:ListItem><asp:ListItem Value="4">停用</asp:ListItem><asp:ListItem Value="5">报废</asp:ListItem></asp:DropDownList></td>
  <td><asp:ImageButton ID="SearchImageButton" runat="server" AlternateText="查询" /></td>
</tr>
</table>
<img id="NewImageButton" runat="server" alt="新增" onclick="OpenEq('')" />
<img id="btnEdit" runat="server" alt="修改" onclick="EditEq()" />
<asp:ImageButton ID="DelImageButton" runat="server" AlternateText="报废" />
<kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" ShowFooter="true" PageSize="15">
  <Columns>
    <asp:BoundColumn DataField="EqNo" HeaderText="设备编号" />
    <asp:BoundColumn DataField="EqID" Visible="false" />
    <asp:BoundColumn DataField="EqName" HeaderText="设备名称" />
    <asp:BoundColumn DataField="EqType" HeaderText="类别" />
    <asp:BoundColumn DataField="tType" HeaderText="型号规格" />
    <asp:BoundColumn DataField="DeptName" HeaderText="部门" />
    <asp:BoundColumn DataField="AddWay" HeaderText="增加方式" />
    <asp:BoundColumn DataField="UseStatus" HeaderText="使用情况" />
    <asp:BoundColumn DataField="Place" HeaderText="存放地点" />
    <asp:BoundColumn DataField="sValue" HeaderText="原值" />
    <asp:BoundColumn DataField="UseMonth" HeaderText="使用月数" />
    <asp:BoundColumn DataField="ProUnit" HeaderText="生产能力单位" />
    <asp:BoundColumn DataField="Manger" HeaderText="负责人" />
    <asp:BoundColumn DataField="Status" Visible="false" />
    <asp:BoundColumn DataField="Memo" HeaderText="备注" />
    <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="labStatus" runat="server" /></ItemTemplate></asp:TemplateColumn>
  </Columns>
</kc:kDataGrid>
<kc:kProcPage ID="KProcPage1" runat="server" />
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
