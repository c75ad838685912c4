<%@ Page Language="C#" Inherits="Config_DeptDoc" %>
<%@ Register TagPrefix="ix" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head><title>部门档案</title><base target="_self" /></head>
<body>
<form id="Form1" method="post" runat="server">
<ix:kPopupWin ID="KPopupWin1" runat="server" />
<asp:TextBox ID="R" runat="server" style="display:none" />
<input type="hidden" id="txID" runat="server" />
<input type="hidden" id="txParentID" runat="server" />
<input type="hidden" id="txStatus" runat="server" />
<input type="hidden" id="txCompID" runat="server" />
<table width="100%">
<tr>
  <td valign="top" width="180">公司<br /><ie:TreeView ID="TreeView1" runat="server" /></td>
  <td valign="top" width="180"><asp:Label ID="lblCompName" runat="server" /><br /><ie:TreeView ID="TreeView2" runat="server" /></td>
  <td valign="top">
    <table>
      <tr><td colspan="2"><b>部门档案</b></td></tr>
      <tr><td>部门编号</td><td><asp:TextBox ID="TbDeptNo" runat="server" /></td></tr>
      <tr><td>部门名称</td><td><asp:TextBox ID="tbDeptName" runat="server" /></td></tr>
      <tr><td>负责人</td><td><asp:TextBox ID="tbDeptMan" runat="server" /></td></tr>
      <tr><td>电话</td><td><asp:TextBox ID="tbDeptTel" runat="server" /></td></tr>
      <tr><td colspan="2">
        <ix:xMouseImage ID="ibnEditUp" runat="server" AlternateText="添加同级" />
        <ix:xMouseImage ID="ibnEditDown" runat="server" AlternateText="添加下级" />
        <ix:xMouseImage ID="ibnSave" runat="server" AlternateText="保存" />
        <ix:xMouseImage ID="ibtnDel" runat="server" AlternateText="删除" />
        <input type="button" value="关闭" onclick="window.close();" />
      </td></tr>
    </table>
  </td>
</tr>
</table>
</form>
</body>
</html>
