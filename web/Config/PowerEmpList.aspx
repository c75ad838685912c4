<%@ Page Language="C#" Inherits="Config_PowerEmpList" %>
<%@ Register TagPrefix="xi" Namespace="xImageButton" Assembly="Erp" %>
<%@ Register TagPrefix="wd" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>权限组</title>
<script src="../js/common.js"></script>
</head>
<body>
<form id="Form1" runat="server">
<table width="100%">
  <tr><td><b>权限组</b></td></tr>
  <tr><td>
    <asp:DataGrid ID="dgPower" runat="server" AutoGenerateColumns="false" DataKeyField="DataID" Width="100%">
      <Columns>
        <asp:TemplateColumn HeaderText="选择">
          <ItemTemplate><input type="checkbox" name="chkID" value='<%# DataBinder.Eval(Container.DataItem, "DataID") %>' /></ItemTemplate>
        </asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="权限组">
          <ItemTemplate><a href="<%# myfun(DataBinder.Eval(Container.DataItem, "DataID")) %>"><%# DataBinder.Eval(Container.DataItem, "DataValue") %></a></ItemTemplate>
        </asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="状态">
          <ItemTemplate><%# myfunEnabled(DataBinder.Eval(Container.DataItem, "Enabled")) %></ItemTemplate>
        </asp:TemplateColumn>
      </Columns>
    </asp:DataGrid>
    <wd:AspNetPager ID="anpTask" runat="server" />
  </td></tr>
  <tr><td>
    <xi:MouseImage ID="btnAdd" runat="server" AlternateText="新增" />
    <xi:MouseImage ID="btnDel" runat="server" AlternateText="删除" />
    <xi:MouseImage ID="btnClose" runat="server" AlternateText="关闭" />
    <asp:TextBox ID="PG" runat="server" style="display:none" />
  </td></tr>
</table>
</form>
</body>
</html>
