<%@ Page Language="C#" Inherits="Humanres_EmployeeEdit" %>
<%@ Register TagPrefix="ix" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>员工档案</title>
<base target="_self" />
<script src="../js/common.js"></script>
<script type="text/javascript">
function checks() {
  if (Trim(document.getElementById('txEmpNO').value) == '') { alert('工号不能为空！'); return false; }
  if (Trim(document.getElementById('txEmpName').value) == '') { alert('姓名不能为空！'); return false; }
  if (document.getElementById('ddDeptID').value == '') { alert('请选择部门！'); return false; }
  if (document.getElementById('ddemptype').value == '') { alert('请先在“员工类别”中添加类别！'); return false; }
  return true;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<ix:kPopupWin ID="KPopupWin1" runat="server" />
<input type="hidden" id="txTemp" runat="server" />
<input type="hidden" id="txDbClick" runat="server" />
<table>
  <tr><td colspan="5"><b>员工档案</b></td></tr>
  <tr>
    <td>工号</td><td><asp:TextBox ID="txEmpNO" runat="server" /></td>
    <td>姓名</td><td><asp:TextBox ID="txEmpName" runat="server" /></td>
    <td rowspan="6" valign="top"><img id="Pic" runat="server" src="../Images/NoPhoto.gif" width="110" height="130" alt="照片" /><br />
      <input type="file" id="file" runat="server" size="10" /><br /><asp:Button ID="ok" runat="server" Text="上传照片" /></td>
  </tr>
  <tr>
    <td>公司</td><td><asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" /></td>
    <td>部门</td><td><asp:DropDownList ID="ddDeptID" runat="server" /></td>
  </tr>
  <tr>
    <td>性别</td><td><asp:RadioButtonList ID="rdSex" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
      <asp:ListItem Value="男" Selected="True">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList></td>
    <td>员工类别</td><td><asp:DropDownList ID="ddemptype" runat="server" /></td>
  </tr>
  <tr>
    <td>出生日期</td><td><asp:TextBox ID="txBirthday" runat="server" /></td>
    <td>政治面貌</td><td><asp:DropDownList ID="ddPocility" runat="server">
      <asp:ListItem>群众</asp:ListItem><asp:ListItem>团员</asp:ListItem><asp:ListItem>党员</asp:ListItem><asp:ListItem>其他</asp:ListItem></asp:DropDownList></td>
  </tr>
  <tr>
    <td>身份证号</td><td><asp:TextBox ID="txIdentyNum" runat="server" /></td>
    <td>毕业学校</td><td><asp:TextBox ID="txGraduateSchool" runat="server" /></td>
  </tr>
  <tr>
    <td>手机</td><td><asp:TextBox ID="txMobile" runat="server" /></td>
    <td>家庭电话</td><td><asp:TextBox ID="txHomeTel" runat="server" /></td>
  </tr>
  <tr>
    <td>地址</td><td colspan="3"><asp:TextBox ID="txAddress" runat="server" Width="360" /></td>
  </tr>
  <tr>
    <td>健康状况</td><td><asp:DropDownList ID="ddHealthyStatus" runat="server">
      <asp:ListItem>良好</asp:ListItem><asp:ListItem>一般</asp:ListItem><asp:ListItem>较差</asp:ListItem></asp:DropDownList></td>
    <td>婚姻状况</td><td><asp:DropDownList ID="txMarrage" runat="server">
      <asp:ListItem Value="0">未婚</asp:ListItem><asp:ListItem Value="1">已婚</asp:ListItem></asp:DropDownList></td>
  </tr>
  <tr>
    <td>身高</td><td><asp:TextBox ID="txLong" runat="server" /></td>
    <td>体重</td><td><asp:TextBox ID="txWeight" runat="server" /></td>
  </tr>
  <tr>
    <td>岗位</td><td><asp:TextBox ID="txPost" runat="server" /></td>
    <td>职务</td><td><asp:DropDownList ID="ddJob" runat="server" /></td>
  </tr>
  <tr>
    <td>入职日期</td><td><asp:TextBox ID="txJoinDate" runat="server" /></td>
    <td>离职日期</td><td><asp:TextBox ID="txLeftDate" runat="server" /></td>
  </tr>
  <tr>
    <td>状态</td><td><asp:DropDownList ID="ddtxeType" runat="server">
      <asp:ListItem Value="0">在职</asp:ListItem><asp:ListItem Value="1">离职</asp:ListItem><asp:ListItem Value="2">停用</asp:ListItem></asp:DropDownList></td>
    <td>基本工资</td><td><asp:TextBox ID="txbasewages" runat="server" /></td>
  </tr>
  <asp:Panel ID="pan" runat="server" Visible="false"><tr><td>班组</td><td><asp:TextBox ID="txclassid" runat="server" ReadOnly="true" /></td></asp:Panel>
  <asp:Panel ID="pan1" runat="server" Visible="false"><td>本月计件工资</td><td><asp:TextBox ID="txCurWage" runat="server" ReadOnly="true" /></td></tr></asp:Panel>
  <tr><td>备注</td><td colspan="3"><asp:TextBox ID="txmode" runat="server" TextMode="MultiLine" Width="360" /></td></tr>
  <tr><td colspan="5">
    <xi:MouseImage ID="btnSave" runat="server" AlternateText="保存" />
    <input type="button" value="关闭" onclick="window.close();" />
  </td></tr>
</table>
</form>
</body>
</html>
