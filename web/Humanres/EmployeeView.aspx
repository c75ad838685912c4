<%@ Page Language="C#" Inherits="Humanres_EmployeeView" %>
<%@ Register TagPrefix="ix" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>员工档案</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
function EditEmp(id) {
  var r = fnOpenModWinSize('../Css/modalWin.htm?page=../Humanres/EmployeeEdit.aspx' + (id ? '?SheetID=' + id : ''), '', 800, 570);
  afterDialog(r, 'txDbClick');
}
function EditSelected() {
  var id = document.getElementById('txTemp').value;
  if (id == '') { alert('请选择要修改的人员！'); return; }
  EditEmp(id);
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<ix:kPopupWin ID="KPopupWin1" runat="server" />
<input type="hidden" id="txTemp" name="txTemp" />
<input type="hidden" id="txDbClick" runat="server" />
<table width="100%">
  <tr><td><b><asp:Label ID="labSheetName" runat="server" /></b></td></tr>
  <tr><td>
    工号 <asp:TextBox ID="txEmpNO" runat="server" Width="70" />
    姓名 <asp:TextBox ID="txEmpName" runat="server" Width="70" />
    性别 <asp:DropDownList ID="ddlSex" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList>
    生日月份 <asp:DropDownList ID="drpBirthMonth" runat="server">
      <asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem>
      <asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem>
      <asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem>
    </asp:DropDownList>
    生日 <asp:TextBox ID="KC1" runat="server" Width="80" />至<asp:TextBox ID="KC2" runat="server" Width="80" />
    部门 <asp:DropDownList ID="ddDeptID" runat="server" />
    状态 <asp:DropDownList ID="ddType" runat="server">
      <asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">在职</asp:ListItem><asp:ListItem Value="2">离职</asp:ListItem><asp:ListItem Value="3">停用</asp:ListItem>
    </asp:DropDownList>
    <asp:ImageButton ID="tbSerch" runat="server" AlternateText="查询" />
  </td></tr>
  <tr><td>
    <xi:MouseImage ID="btnAdd" runat="server" AlternateText="新增" OnClientClick="EditEmp('');return false;" />
    <img id="btnEdit" runat="server" alt="修改" onclick="EditSelected()" />
    <xi:MouseImage ID="btnDel" runat="server" AlternateText="删除" />
    <asp:ImageButton ID="btnFZ" runat="server" AlternateText="复职" />
    <asp:ImageButton ID="btnLZ" runat="server" AlternateText="离职" />
    <input type="button" value="打印" onclick="window.open('EmployeeViewPrint.aspx');" />
  </td></tr>
  <tr><td>
    <ix:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" Width="100%" PageSize="15">
      <Columns>
        <asp:BoundColumn DataField="EmpNO" HeaderText="工号" />
        <asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="chkID" value='<%# DataBinder.Eval(Container.DataItem, "EmpID") %>' /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="EmpID" HeaderText="ID" />
        <asp:BoundColumn DataField="EmpName" HeaderText="姓名" />
        <asp:BoundColumn DataField="Sex" HeaderText="性别" />
        <asp:BoundColumn DataField="Birthday" HeaderText="生日" DataFormatString="{0:yyyy-MM-dd}" />
        <asp:BoundColumn DataField="birthMonth" HeaderText="生日月份" />
        <asp:BoundColumn DataField="Pocility" HeaderText="政治面貌" />
        <asp:BoundColumn DataField="GraduateSchool" HeaderText="毕业学校" />
        <asp:BoundColumn DataField="Mobile" HeaderText="手机" />
        <asp:BoundColumn DataField="Address" HeaderText="地址" />
        <asp:BoundColumn DataField="HomeTel" HeaderText="家庭电话" />
        <asp:BoundColumn DataField="BaseWages" HeaderText="基本工资" />
        <asp:BoundColumn DataField="DeptID" HeaderText="部门ID" Visible="false" />
        <asp:BoundColumn DataField="eType" HeaderText="状态值" Visible="false" />
        <asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label ID="lbleType" runat="server" /></ItemTemplate></asp:TemplateColumn>
      </Columns>
    </ix:kDataGrid>
    <ix:kProcPage ID="KProcPage1" runat="server" />
  </td></tr>
</table>
</form>
</body>
</html>
