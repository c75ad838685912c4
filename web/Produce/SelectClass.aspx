<%@ Page Language="C#" Inherits="Produce_SelectClass" %>
<%@ Register TagPrefix="kc" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html>
<head><title>选择班组</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="txClassID" runat="server" />
<table width="100%">
<tr>
  <td valign="top" width="180"><ie:TreeView ID="TreeView1" runat="server" /></td>
  <td valign="top">
    班组编号 <asp:TextBox ID="txClassNO" runat="server" Width="80" />
    班组名称 <asp:TextBox ID="txClassName" runat="server" Width="80" />
    <asp:ImageButton ID="SearchImageButton" runat="server" AlternateText="查询" />
    <kc:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" PageSize="15">
      <Columns>
        <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:Label ID="lblchoice" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="ClassID" Visible="false" />
        <asp:BoundColumn DataField="ClassNo" HeaderText="班组编号" />
        <asp:BoundColumn DataField="ClassName" HeaderText="班组名称" />
        <asp:BoundColumn DataField="ClassType" HeaderText="负责人" />
        <asp:BoundColumn DataField="Memo" HeaderText="备注" />
      </Columns>
    </kc:kDataGrid>
    <kc:kProcPage ID="KProcPage1" runat="server" />
    <asp:ImageButton ID="ConfirmImageButton" runat="server" AlternateText="确定" />
    <input type="button" value="关闭" onclick="window.close()" />
  </td>
</tr>
</table>
<kc:kPopupWin ID="KPopupWin1" runat="server" />
</form>
</body>
</html>
