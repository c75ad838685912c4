<%@ Page Language="C#" Inherits="Config_TEmpInPut" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="cc" Namespace="CustomControls" Assembly="Erp" %>
<html>
<head><title>系统用户</title>
<base target="_self" />
<script src="../js/common.js"></script>
<script type="text/javascript">
function SaveClick() {
  if (Trim(document.getElementById('tbEmpID').value) == '') { alert('请选择员工！'); return false; }
  if (Trim(document.getElementById('TxtAccount').value) == '') { alert('帐号不能为空！'); return false; }
  return true;
}
function fnClose() { window.returnValue = document.getElementById('R').value; window.close(); }
// 选择员工（人力资源档案）：返回 EmpID|EmpNo|EmpName|Sex|Birthday|Address|Mobile|DeptID|TypeID|IdentyNum|Posts|DeptName
function SelectEmp() {
  var r = fnOpenModWinM('../Css/modalWin.htm?page=../Humanres/SelectCompEmployee.aspx?IsSingle=0&CompID=' + document.getElementById('lbComID').value, '');
  afterDialogRun(function (v) {
    if (!v) return;
    var a = String(v).split('|');
    document.getElementById('tbEmpID').value = a[0];
    document.getElementById('TxtEmpNm').value = a[2];
    document.getElementById('tbBirthday').value = a[4] || '';
    document.getElementById('TxtAddress').value = a[5] || '';
    document.getElementById('TxtMobile').value = a[6] || '';
    if (a.length > 7) { document.getElementById('tbDeptID').value = a[7]; document.getElementById('TxtPost').value = a[10] || ''; }
    var s = document.getElementsByName('RButSex');
    for (var i = 0; i < s.length; i++) s[i].checked = s[i].value == a[3];
    document.forms[0].submit();
  }, r);
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<asp:TextBox ID="R" runat="server" style="display:none" />
<asp:TextBox ID="tbPage" runat="server" style="display:none" />
<asp:TextBox ID="lbComID" runat="server" style="display:none" />
<asp:TextBox ID="lbDeptID" runat="server" style="display:none" />
<asp:TextBox ID="tbDeptID" runat="server" style="display:none" />
<asp:TextBox ID="tbBirthday" runat="server" style="display:none" />
<asp:Label ID="lbType" runat="server" style="display:none" />
<asp:Label ID="lbEmpID" runat="server" style="display:none" />
<table>
  <tr><td colspan="4"><b><asp:Label ID="Label1" runat="server" Text="新增" />系统用户</b>
    <asp:Label ID="Label2" runat="server" Visible="false" Text="（密码不填则不修改）" /></td></tr>
  <tr>
    <td>员工</td><td><asp:TextBox ID="TxtEmpNm" runat="server" /> <input type="button" value="选择" onclick="SelectEmp()" /></td>
    <td>核算编号</td><td><asp:TextBox ID="tbEmpID" runat="server" Width="60" /></td>
  </tr>
  <tr>
    <td>用户编号</td><td><asp:TextBox ID="TxtEmpNo" runat="server" /></td>
    <td>公司</td><td><asp:TextBox ID="TxtCompNm" runat="server" ReadOnly="true" /></td>
  </tr>
  <tr>
    <td>部门</td><td><asp:TextBox ID="TxtDeptNm" runat="server" ReadOnly="true" /></td>
    <td>职务</td><td><asp:TextBox ID="TxtPost" runat="server" /></td>
  </tr>
  <tr>
    <td>帐号</td><td><asp:TextBox ID="TxtAccount" runat="server" /></td>
    <td>密码</td><td><asp:TextBox ID="TxtPassWord" runat="server" TextMode="Password" /></td>
  </tr>
  <tr>
    <td>性别</td><td><asp:RadioButtonList ID="RButSex" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
      <asp:ListItem Value="男" Selected="True">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList></td>
    <td>生日</td><td><cc:DatePicker ID="DatePicker1" runat="server" /></td>
  </tr>
  <tr>
    <td>手机</td><td><asp:TextBox ID="TxtMobile" runat="server" /></td>
    <td>家庭电话</td><td><asp:TextBox ID="TxtHomeTel" runat="server" /></td>
  </tr>
  <tr><td>地址</td><td colspan="3"><asp:TextBox ID="TxtAddress" runat="server" Width="360" /></td></tr>
  <tr>
    <td>状态</td><td><asp:RadioButtonList ID="RButEnabledFlag" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
      <asp:ListItem Value="0">禁用</asp:ListItem><asp:ListItem Value="1" Selected="True">启用</asp:ListItem></asp:RadioButtonList></td>
    <td>照片</td><td><input type="file" id="ContFile1" runat="server" /> <asp:Label ID="lbPhoto" runat="server" /> <asp:Label ID="imgName" runat="server" /></td>
  </tr>
  <tr><td colspan="4">
    <xi:MouseImage ID="IButSave" runat="server" AlternateText="保存" />
    <xi:MouseImage ID="imgEdit" runat="server" AlternateText="修改" Visible="false" />
    <xi:MouseImage ID="ibtnDel" runat="server" AlternateText="删除" Visible="false" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
</table>
</form>
</body>
</html>
