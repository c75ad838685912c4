<%@ Page Language="C#" Inherits="Config_StoreHouse" %>
<%@ Register TagPrefix="ix" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head><title>仓库档案</title></head>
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
      <tr><td colspan="2"><b>仓库档案</b></td></tr>
      <tr><td>库房名称</td><td><asp:TextBox ID="tbHouseName" runat="server" /></td></tr>
      <tr><td>负责人</td><td><asp:TextBox ID="tbJoinMan" runat="server" /></td></tr>
      <tr><td>面积</td><td><asp:TextBox ID="tbArea" runat="server" /></td></tr>
      <tr><td>备注</td><td><asp:TextBox ID="tbMemo" runat="server" TextMode="MultiLine" /></td></tr>
      <tr><td colspan="2">
        <ix:xMouseImage ID="ibnEditUp" runat="server" AlternateText="添加同级" />
        <ix:xMouseImage ID="ibnEditDown" runat="server" AlternateText="添加下级" />
        <ix:xMouseImage ID="ibnSave" runat="server" AlternateText="保存" />
        <ix:xMouseImage ID="ibtnDel" runat="server" AlternateText="删除" />
      </td></tr>
    </table>
  </td>
</tr>
</table>
</form>
</body>
</html>
