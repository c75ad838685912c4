<%@ Page Language="C#" Inherits="Power_RightSetRole" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>权限组授权</title></head>
<body>
<form id="RightSetRole" runat="server">
<table width="100%">
  <tr><td colspan="2"><b>权限组授权</b> <asp:Label ID="lblResult" runat="server" /></td></tr>
  <tr><td valign="top" width="220">
    <asp:DataGrid ID="dgObj" runat="server" AutoGenerateColumns="false" DataKeyField="DataID" Width="100%">
      <SelectedItemStyle BackColor="#c8dcf0" />
      <Columns>
        <asp:BoundColumn DataField="DataValue" HeaderText="权限组" />
        <asp:ButtonColumn CommandName="Select" Text="选择" HeaderText="授权" />
      </Columns>
    </asp:DataGrid>
  </td>
  <td valign="top">
    模块：<asp:DropDownList ID="ddlModel" runat="server" AutoPostBack="true" />
    <asp:DataGrid ID="dgResult" runat="server" AutoGenerateColumns="true" Width="100%" />
    <xi:MouseImage ID="btnSave" runat="server" AlternateText="保存" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
</table>
</form>
</body>
</html>
