<%@ Page Language="C#" Inherits="Config_TEmployee" %>
<%@ Register TagPrefix="uc" TagName="TreeView" Src="~/Config/TreeView.ascx" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>系统用户</title>
<script src="../js/common.js"></script>
<script type="text/javascript">
// 新增/修改用户：TEmpInPut.aspx；关闭后置 PG=ok 并提交，列表重读
function AddClick(type, id) {
  var comId = document.getElementById('lbComID').value, comName = document.getElementById('lbComName').innerHTML;
  fnOpenModWinM('../Css/modalWin.htm?page=../Config/TEmpInPut.aspx?UpDataType=' + type + '&ID=' + id
    + '&ComID=' + comId + '&ComName=' + encodeURIComponent(comName) + '&page=1', '');
  afterDialogRun(function () { document.getElementById('PG').value = 'ok'; document.forms[0].submit(); });
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<asp:TextBox ID="PG" runat="server" style="display:none" />
<asp:TextBox ID="lbComID" runat="server" Text="0" style="display:none" />
<table width="100%">
  <tr><td colspan="2"><b>系统用户</b>
    <asp:Label ID="lbComName" runat="server" /> <asp:Label ID="lbEmpName" runat="server" />
    <asp:Label ID="lbEmpID" runat="server" Text="0" style="display:none" />
  </td></tr>
  <tr><td colspan="2">
    姓名 <asp:TextBox ID="tbEmpName" runat="server" Width="90" />
    <asp:ImageButton ID="bnSerach" runat="server" AlternateText="查询" />
    <xi:MouseImage ID="btnAdd" runat="server" AlternateText="新增" />
    <xi:MouseImage ID="IButDel" runat="server" AlternateText="删除" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
  <tr>
    <td valign="top" width="200">
      公司<br /><uc:TreeView ID="TreeView1" runat="server" />
      <asp:Label ID="Label1" runat="server" /><br /><uc:TreeView ID="TreeView2" runat="server" />
    </td>
    <td valign="top">
      <asp:DataGrid ID="MyDg" runat="server" AutoGenerateColumns="false" DataKeyField="EmpID" Width="100%">
        <Columns>
          <asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="chkID" value='<%# DataBinder.Eval(Container.DataItem, "EmpID") %>' /></ItemTemplate></asp:TemplateColumn>
          <asp:BoundColumn DataField="EmpNO" HeaderText="编号" />
          <asp:BoundColumn DataField="EmpName" HeaderText="姓名" />
          <asp:BoundColumn DataField="Account" HeaderText="帐号" />
          <asp:BoundColumn DataField="CompName" HeaderText="公司" />
          <asp:BoundColumn DataField="DeptName" HeaderText="部门" />
          <asp:BoundColumn DataField="Post" HeaderText="职务" />
          <asp:BoundColumn DataField="EnabledFlag" HeaderText="启用" />
          <asp:TemplateColumn HeaderText="修改"><ItemTemplate><a href="javascript:AddClick('updata',<%# DataBinder.Eval(Container.DataItem, "EmpID") %>)">修改</a></ItemTemplate></asp:TemplateColumn>
        </Columns>
      </asp:DataGrid>
      <wd:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="Pager_PageChanged_1" ShowCustomInfoSection="Left" />
    </td>
  </tr>
</table>
</form>
</body>
</html>
