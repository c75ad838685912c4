<%@ Page Language="C#" Inherits="Power_MenuList" %>
<%@ Register TagPrefix="kw" Namespace="IXRIRA.WebComponents" Assembly="Erp" %>
<html>
<head><title>菜单设置</title></head>
<body>
<form id="Form1" runat="server">
<table width="100%">
  <tr><td valign="top" width="50%">
    模块：<asp:DropDownList ID="ddlModel" runat="server" AutoPostBack="true" />
    <kw:kDataGrid ID="KDataGrid1" runat="server" AutoGenerateColumns="false" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="选择" HeaderText="选择" />
        <asp:BoundColumn DataField="模块名称" HeaderText="模块名称" />
      </Columns>
    </kw:kDataGrid>
    <asp:Button ID="Button1" runat="server" Text="加入常用功能" />
  </td>
  <td valign="top">
    常用功能：
    <kw:kDataGrid ID="KDataGrid2" runat="server" AutoGenerateColumns="false" Width="100%">
      <Columns>
        <asp:BoundColumn DataField="MenuName" HeaderText="模块名称" />
        <asp:TemplateColumn HeaderText="选择">
          <ItemTemplate><%# DataBinder.Eval(Container.DataItem, "MenuID") is DBNull ? "" : "<input type=checkbox name=chkID1 value=" + DataBinder.Eval(Container.DataItem, "MenuID") + ">" %></ItemTemplate>
        </asp:TemplateColumn>
      </Columns>
    </kw:kDataGrid>
    <asp:Button ID="Button2" runat="server" Text="移出常用功能" />
  </td></tr>
</table>
</form>
</body>
</html>
