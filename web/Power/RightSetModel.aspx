<%@ Page Language="C#" Inherits="Power_RightSetModel" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<html>
<head><title>模块授权</title></head>
<body>
<form id="RightSetModel" runat="server">
<table width="100%">
  <tr><td colspan="2"><b>模块授权</b> <asp:Label ID="lblResult" runat="server" /></td></tr>
  <tr><td valign="top" width="260">
    <asp:DataGrid ID="dgModel" runat="server" AutoGenerateColumns="false" DataKeyField="ModelID" Width="100%">
      <SelectedItemStyle BackColor="#c8dcf0" />
      <Columns>
        <asp:BoundColumn DataField="ModelName" HeaderText="模块" />
        <asp:ButtonColumn CommandName="Select" Text="选择" HeaderText="授权" />
      </Columns>
    </asp:DataGrid>
  </td>
  <td valign="top">
    授权对象：<asp:DropDownList ID="ObjType" runat="server" AutoPostBack="true">
      <asp:ListItem Value="W" Text="人员" />
      <asp:ListItem Value="R" Text="权限组" />
    </asp:DropDownList>
    <asp:DataGrid ID="dgResult" runat="server" AutoGenerateColumns="true" Width="100%" />
    <xi:MouseImage ID="btnSave" runat="server" AlternateText="保存" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
  </td></tr>
</table>
</form>
</body>
</html>
