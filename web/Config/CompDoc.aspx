<%@ Page Language="C#" Inherits="Config_CompDoc" %>
<%@ Register TagPrefix="ix" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head><title>公司档案</title><base target="_self" /></head>
<body>
<form id="Form1" method="post" runat="server">
<ix:kPopupWin ID="KPopupWin1" runat="server" />
<asp:TextBox ID="R" runat="server" style="display:none" />
<input type="hidden" id="txID" runat="server" />
<input type="hidden" id="txParentID" runat="server" />
<input type="hidden" id="txStatus" runat="server" />
<table width="100%">
<tr>
  <td id="TD1" runat="server" valign="top" width="200"><ie:TreeView ID="TreeView1" runat="server" /></td>
  <td valign="top">
    <table>
      <tr><td colspan="2"><b>公司档案</b></td></tr>
      <tr><td>公司类别</td><td><asp:DropDownList ID="ddlComType" runat="server" /></td></tr>
      <tr><td>编号</td><td><asp:TextBox ID="tbComNo" runat="server" /></td></tr>
      <tr><td>公司名称</td><td><asp:TextBox ID="tbComNewName" runat="server" /></td></tr>
      <tr><td>法人代表</td><td><asp:TextBox ID="tbComMan" runat="server" /></td></tr>
      <tr><td>法人手机</td><td><asp:TextBox ID="tbComModel" runat="server" /></td></tr>
      <tr><td>法人电话</td><td><asp:TextBox ID="tbComTel" runat="server" /></td></tr>
      <tr><td>地址</td><td><asp:TextBox ID="tbComAddress" runat="server" /></td></tr>
      <tr><td>电话1</td><td><asp:TextBox ID="tbComTel1" runat="server" /></td></tr>
      <tr><td>电话2</td><td><asp:TextBox ID="tbComTel2" runat="server" /></td></tr>
      <tr><td>传真</td><td><asp:TextBox ID="tbComFax" runat="server" /></td></tr>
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
