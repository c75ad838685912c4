<%@ Control Language="C#" Inherits="Config_tBaseDataTree" %>
<%@ Register TagPrefix="uc" TagName="TreeView" Src="~/Config/TreeView.ascx" %>
<table width="100%">
  <tr><td colspan="2"><b><asp:Label ID="Label1" runat="server" /></b></td></tr>
  <tr><td valign="top" width="220"><uc:TreeView ID="TreeView1" runat="server" /></td>
  <td valign="top">
    上级<asp:Label ID="Label2" runat="server" />：<asp:TextBox ID="TxtPid" runat="server" ReadOnly="true" /><br />
    <asp:Label ID="Label3" runat="server" />名称：<asp:TextBox ID="TxtmValue" runat="server" /><br />
    <asp:ImageButton ID="IButAdd" runat="server" AlternateText="新增" Visible="false" />
    <asp:ImageButton ID="IButSave" runat="server" AlternateText="保存" Visible="false" />
    <asp:ImageButton ID="IButDel" runat="server" AlternateText="删除" Visible="false" />
  </td></tr>
</table>
